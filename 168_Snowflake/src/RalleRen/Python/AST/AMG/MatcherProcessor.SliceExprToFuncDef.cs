/*
 * Matches Python syntax nodes for slices, annotated stars and yields, arrow type hints and
 * function definitions against pattern matchers. Each nested class handles one node type and holds
 * one sub-matcher per node property, passed in through its constructor. Match tests a node once:
 * it checks the runtime type, runs the property sub-matchers in property order, returns the first
 * failing sub-result unchanged and otherwise folds every success into one result.
 * MultiMatchCompound lazily lists every way the same properties can match, passing each property's
 * result on to the next so later properties see earlier bindings. GenerateMatchinePattern writes
 * the equivalent textual pattern by recursing into the property matchers in that same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;
namespace Snowflake.SnowConvert.Python.AST.AMG
{
    /// <summary>
    /// Common Base Class for all matcher Processors.
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Matcher for the PySliceExpr
        /// </summary>
        public partial class PySliceExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Single-shot match: any node that is not a PySliceExpr gets MatchResult.Fail, and a
            /// PySliceExpr succeeds exactly when its NamedExpr property matches, with that
            /// sub-result combined onto an initial success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PySliceExpr)
                {
                // The local is named with an underscore, the same binder name
                // GenerateMatchinePattern writes into the pattern text as "_" and "_.NamedExpr".
                var _ = (PySliceExpr)compound;
                // The running result starts as a success so that each property's result can be
                // combined onto it; a node whose properties all match returns this seed with every
                // sub-result folded in.
                result = new MatchResult(true);
                {
                    var subMatchResult = this.NamedExprPropMatcher.MatchCompound(_.NamedExpr);
                    if (!subMatchResult.Success)
                    {
                        // The failing sub-result is returned as it is rather than replaced by
                        // MatchResult.Fail, so whatever the sub-matcher recorded about the failure
                        // reaches the caller.
                        return subMatchResult;
                    }
                    result = result.Combine(subMatchResult);
                }
                }
                else
                {
                    // A type mismatch fails without consulting any sub-matcher.
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Backtracking match: starting from the result accumulated so far (currBs), yields one
            /// extended result for each way NamedExpr can match. A node of another type yields an
            /// empty sequence instead of a Fail result, so callers test for failure by getting no
            /// results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var backtrackingMatchResult = currBs;
                if (compound is PySliceExpr)
                {
                var _ = (PySliceExpr)compound;
                {
                    // Because this is an iterator, the sub-matcher only runs as the caller
                    // enumerates, and enumeration can stop after the first acceptable result.
                    var nextBacktrackingMatchResult = this.NamedExprPropMatcher.MultiMatchCompound(_.NamedExpr, backtrackingMatchResult, ctxt);
                    foreach (var _out1 in nextBacktrackingMatchResult)
                    {
                        // Each alternative from the sub-matcher already carries the bindings built
                        // on currBs, so it is yielded directly as the next candidate.
                        backtrackingMatchResult = _out1;
                        {
                            yield return backtrackingMatchResult;
                        }
                    }
                }
                }
            }
            /// <summary>
            /// Appends the pattern text for this node; with a sub-pattern P the output is
            /// "(PySliceExpr _: ((@`_.NamedExpr` :P)))". Because the sub-matcher writes into the
            /// same builder, nested patterns come out fully inlined.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PySliceExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NamedExpr` :");
                this.NamedExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for the PySliceExprSlice
        /// </summary>
        public class PySliceExprSliceMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher applied to the node's Slice property, used in all three methods.
            /// </summary>
            private IMatcher SlicePropMatcher;
            public PySliceExprSliceMatcher(IMatcher SlicePropMatcher)
            {
                this.SlicePropMatcher = SlicePropMatcher;
            }
            /// <summary>
            /// Succeeds only for a PySliceExprSlice whose Slice property matches SlicePropMatcher;
            /// any other node type returns MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PySliceExprSlice)
                {
                var _ = (PySliceExprSlice)compound;
                result = new MatchResult(true);
                {
                    var subMatchResult = this.SlicePropMatcher.MatchCompound(_.Slice);
                    if (!subMatchResult.Success)
                    {
                        // Short-circuits on the sub-matcher's own failing result.
                        return subMatchResult;
                    }
                    result = result.Combine(subMatchResult);
                }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields, in the sub-matcher's order, one result per way Slice can match from currBs,
            /// and nothing at all for a node of another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var backtrackingMatchResult = currBs;
                if (compound is PySliceExprSlice)
                {
                var _ = (PySliceExprSlice)compound;
                {
                    var nextBacktrackingMatchResult = this.SlicePropMatcher.MultiMatchCompound(_.Slice, backtrackingMatchResult, ctxt);
                    foreach (var _out1 in nextBacktrackingMatchResult)
                    {
                        backtrackingMatchResult = _out1;
                        {
                            yield return backtrackingMatchResult;
                        }
                    }
                }
                }
            }
            /// <summary>
            /// For a sub-pattern S this writes "(PySliceExprSlice _: ((@`_.Slice` :S)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PySliceExprSlice _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Slice` :");
                this.SlicePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for the PySliceMultiple
        /// </summary>
        public class PySliceMultipleMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the node's SliceSequence list, called with Match and MultiMatch
            /// rather than the compound entry points used for single-node properties.
            /// </summary>
            private ISeqMatcher<PySliceStarredExpr> SliceSequencePropMatcher;
            /// <summary>
            /// Optional matcher for the Comma atom; its Specified flag says whether the pattern
            /// expects a comma at all.
            /// </summary>
            private OptionMatcher CommaPropMatcher;
            public PySliceMultipleMatcher(ISeqMatcher<PySliceStarredExpr> SliceSequencePropMatcher, OptionMatcher CommaPropMatcher)
            {
                this.SliceSequencePropMatcher = SliceSequencePropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
            }
            /// <summary>
            /// Checks SliceSequence first and Comma second; a failure in SliceSequence returns
            /// before Comma is looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PySliceMultiple)
                {
                var _ = (PySliceMultiple)compound;
                result = new MatchResult(true);
                {
                    // The whole SliceSequence list is handed to the sequence matcher together with
                    // the argument 0.
                    var subMatchResult = SliceSequencePropMatcher.Match(0, _.SliceSequence);
                    if (!subMatchResult.Success)
                    {
                        return subMatchResult;
                    }
                    result = result.Combine(subMatchResult);
                }
                    // Optional-property rule: a present value is matched only when the pattern
                    // specifies a matcher for it, both absent counts as success, and any
                    // disagreement fails. For example, a node whose Comma has no value fails here
                    // if CommaPropMatcher.Specified is true, even though SliceSequence already
                    // matched.
                    if (_.Comma.HasValue && this.CommaPropMatcher.Specified)
                    {
                        // Comma is matched as an atom through the wrapped matcher, which is only
                        // read when Specified is true.
                        var subMatchResult = this.CommaPropMatcher.Matcher.MatchAtom(_.Comma.Value);
                        if (!subMatchResult.Success)
                        {
                            return subMatchResult;
                        }
                        result = result.Combine(subMatchResult);
                    }
                    else if (!_.Comma.HasValue && !this.CommaPropMatcher.Specified)
                    {
                        // Both sides agree that there is no comma, so this branch contributes a
                        // plain success.
                        var subMatchResult = new MatchResult(true);
                        if (!subMatchResult.Success)
                        {
                            return subMatchResult;
                        }
                        result = result.Combine(subMatchResult);
                    }
                    else
                    {
                        // Value present with no matcher specified, or matcher specified with no
                        // value: the match fails here.
                        var subMatchResult = MatchResult.Fail;
                        if (!subMatchResult.Success)
                        {
                            return subMatchResult;
                        }
                        result = result.Combine(subMatchResult);
                    }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Runs the two properties as nested enumerations: for every way SliceSequence matches,
            /// every way Comma then matches is yielded. If the sequence matcher gives 2
            /// alternatives and the comma matcher gives 3 for each, up to 6 results come out, all 3
            /// for the first sequence alternative before any for the second.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var backtrackingMatchResult = currBs;
                if (compound is PySliceMultiple)
                {
                var _ = (PySliceMultiple)compound;
                {
                    // The sequence matcher gets the same argument 0 as in Match, plus the
                    // accumulated result and context, so its alternatives extend currBs.
                    var nextBacktrackingMatchResult = SliceSequencePropMatcher.MultiMatch(0, _.SliceSequence, backtrackingMatchResult, ctxt);
                    foreach (var _out1 in nextBacktrackingMatchResult)
                    {
                        backtrackingMatchResult = _out1;
                        // The Comma checks are the same three-way rule as in Match, applied once
                        // per SliceSequence alternative.
                        if (_.Comma.HasValue && this.CommaPropMatcher.Specified)
                        {
                            // The comma matcher starts from the state produced by this
                            // SliceSequence alternative, not from currBs.
                            var nextBacktrackingMatchResult1 = this.CommaPropMatcher.Matcher.MultiMatchAtom(_.Comma.Value, backtrackingMatchResult, ctxt);
                            foreach (var _out2 in nextBacktrackingMatchResult1)
                            {
                                backtrackingMatchResult = _out2;
                                {
                                    yield return backtrackingMatchResult;
                                }
                            }
                        }
                        else if (!_.Comma.HasValue && !this.CommaPropMatcher.Specified)
                        {
                            // With both sides absent there is nothing to match, so the current
                            // state is wrapped and passed on as the single continuation.
                            var nextBacktrackingMatchResult1 = MatchResult.SingleElementSequence(backtrackingMatchResult);
                            foreach (var _out2 in nextBacktrackingMatchResult1)
                            {
                                backtrackingMatchResult = _out2;
                                {
                                    yield return backtrackingMatchResult;
                                }
                            }
                        }
                        else
                        {
                            // The Comma mismatch does not depend on which SliceSequence
                            // alternative is current, so no later alternative could succeed
                            // either; leaving the loop ends the enumeration without yielding.
                            break;
                        }
                    }
                }
                }
            }
            /// <summary>
            /// Writes both properties joined by "&amp;"; with sub-patterns S and C the output is
            /// "(PySliceMultiple _: ((@`_.SliceSequence` :S)&amp;(@`_.Comma` :C)))". The Comma part
            /// is written through the OptionMatcher, whatever its Specified state.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PySliceMultiple _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SliceSequence` :");
                this.SliceSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                this.CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for the PySliceSingle
        /// </summary>
        public class PySliceSingleMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the Slice property of a PySliceSingle.
            /// </summary>
            private IMatcher SlicePropMatcher;
            public PySliceSingleMatcher(IMatcher SlicePropMatcher)
            {
                this.SlicePropMatcher = SlicePropMatcher;
            }
            /// <summary>
            /// Same single-property shape as the other matchers here: a type test, then the Slice
            /// sub-matcher, with its failing result returned directly.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PySliceSingle)
                {
                var _ = (PySliceSingle)compound;
                result = new MatchResult(true);
                {
                    var subMatchResult = this.SlicePropMatcher.MatchCompound(_.Slice);
                    if (!subMatchResult.Success)
                    {
                        return subMatchResult;
                    }
                    result = result.Combine(subMatchResult);
                }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields every extension of currBs in which Slice matches; an empty sequence means no
            /// match, including for nodes of another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var backtrackingMatchResult = currBs;
                if (compound is PySliceSingle)
                {
                var _ = (PySliceSingle)compound;
                {
                    var nextBacktrackingMatchResult = this.SlicePropMatcher.MultiMatchCompound(_.Slice, backtrackingMatchResult, ctxt);
                    foreach (var _out1 in nextBacktrackingMatchResult)
                    {
                        // The latest alternative replaces the running state before it is yielded,
                        // so the value the caller receives always holds the bindings for Slice.
                        backtrackingMatchResult = _out1;
                        {
                            yield return backtrackingMatchResult;
                        }
                    }
                }
                }
            }
            /// <summary>
            /// For a sub-pattern S this writes "(PySliceSingle _: ((@`_.Slice` :S)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PySliceSingle _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Slice` :");
                this.SlicePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for the PySliceStarred
        /// </summary>
        public class PySliceStarredMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the StarredExpr property, applied through the compound entry points.
            /// </summary>
            private IMatcher StarredExprPropMatcher;
            public PySliceStarredMatcher(IMatcher StarredExprPropMatcher)
            {
                this.StarredExprPropMatcher = StarredExprPropMatcher;
            }
            /// <summary>
            /// A PySliceStarred matches when its StarredExpr matches; every other node type gets
            /// MatchResult.Fail without the sub-matcher being called.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PySliceStarred)
                {
                var _ = (PySliceStarred)compound;
                result = new MatchResult(true);
                {
                    var subMatchResult = this.StarredExprPropMatcher.MatchCompound(_.StarredExpr);
                    if (!subMatchResult.Success)
                    {
                        return subMatchResult;
                    }
                    result = result.Combine(subMatchResult);
                }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Lazily enumerates the matches of StarredExpr on top of currBs; non-PySliceStarred
            /// nodes produce no results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var backtrackingMatchResult = currBs;
                if (compound is PySliceStarred)
                {
                var _ = (PySliceStarred)compound;
                {
                    var nextBacktrackingMatchResult = this.StarredExprPropMatcher.MultiMatchCompound(_.StarredExpr, backtrackingMatchResult, ctxt);
                    foreach (var _out1 in nextBacktrackingMatchResult)
                    {
                        backtrackingMatchResult = _out1;
                        {
                            yield return backtrackingMatchResult;
                        }
                    }
                }
                }
            }
            /// <summary>
            /// For a sub-pattern E this writes "(PySliceStarred _: ((@`_.StarredExpr` :E)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PySliceStarred _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StarredExpr` :");
                this.StarredExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for the PyAnnotatedStars
        /// </summary>
        public class PyAnnotatedStarsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the StarExprs property, which is matched as a single compound.
            /// </summary>
            private IMatcher StarExprsPropMatcher;
            public PyAnnotatedStarsMatcher(IMatcher StarExprsPropMatcher)
            {
                this.StarExprsPropMatcher = StarExprsPropMatcher;
            }
            /// <summary>
            /// Succeeds for a PyAnnotatedStars only when StarExprs matches; the sub-matcher's own
            /// result is returned on failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PyAnnotatedStars)
                {
                var _ = (PyAnnotatedStars)compound;
                result = new MatchResult(true);
                {
                    var subMatchResult = this.StarExprsPropMatcher.MatchCompound(_.StarExprs);
                    if (!subMatchResult.Success)
                    {
                        return subMatchResult;
                    }
                    result = result.Combine(subMatchResult);
                }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields each way StarExprs can extend currBs, in the order the sub-matcher produces
            /// them.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var backtrackingMatchResult = currBs;
                if (compound is PyAnnotatedStars)
                {
                var _ = (PyAnnotatedStars)compound;
                {
                    var nextBacktrackingMatchResult = this.StarExprsPropMatcher.MultiMatchCompound(_.StarExprs, backtrackingMatchResult, ctxt);
                    foreach (var _out1 in nextBacktrackingMatchResult)
                    {
                        backtrackingMatchResult = _out1;
                        {
                            yield return backtrackingMatchResult;
                        }
                    }
                }
                }
            }
            /// <summary>
            /// For a sub-pattern E this writes "(PyAnnotatedStars _: ((@`_.StarExprs` :E)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyAnnotatedStars _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StarExprs` :");
                this.StarExprsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for the PyAnnotatedYield
        /// </summary>
        public class PyAnnotatedYieldMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the YieldExpr property of a PyAnnotatedYield.
            /// </summary>
            private IMatcher YieldExprPropMatcher;
            public PyAnnotatedYieldMatcher(IMatcher YieldExprPropMatcher)
            {
                this.YieldExprPropMatcher = YieldExprPropMatcher;
            }
            /// <summary>
            /// Type test followed by the YieldExpr sub-match; any node that is not a
            /// PyAnnotatedYield returns MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PyAnnotatedYield)
                {
                var _ = (PyAnnotatedYield)compound;
                result = new MatchResult(true);
                {
                    var subMatchResult = this.YieldExprPropMatcher.MatchCompound(_.YieldExpr);
                    if (!subMatchResult.Success)
                    {
                        return subMatchResult;
                    }
                    result = result.Combine(subMatchResult);
                }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields one result per match of YieldExpr starting from currBs, and nothing when the
            /// node has another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var backtrackingMatchResult = currBs;
                if (compound is PyAnnotatedYield)
                {
                var _ = (PyAnnotatedYield)compound;
                {
                    var nextBacktrackingMatchResult = this.YieldExprPropMatcher.MultiMatchCompound(_.YieldExpr, backtrackingMatchResult, ctxt);
                    foreach (var _out1 in nextBacktrackingMatchResult)
                    {
                        backtrackingMatchResult = _out1;
                        {
                            yield return backtrackingMatchResult;
                        }
                    }
                }
                }
            }
            /// <summary>
            /// For a sub-pattern Y this writes "(PyAnnotatedYield _: ((@`_.YieldExpr` :Y)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyAnnotatedYield _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.YieldExpr` :");
                this.YieldExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for the PyArrowExpr
        /// </summary>
        public class PyArrowExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional matcher for the BackSlash atom; it is checked with the same presence and
            /// Specified agreement rule used for every optional property in this file.
            /// </summary>
            private OptionMatcher BackSlashPropMatcher;
            /// <summary>
            /// Required matcher for the TypeHint compound, always run once the BackSlash check
            /// passes.
            /// </summary>
            private IMatcher TypeHintPropMatcher;
            public PyArrowExprMatcher(OptionMatcher BackSlashPropMatcher, IMatcher TypeHintPropMatcher)
            {
                this.BackSlashPropMatcher = BackSlashPropMatcher;
                this.TypeHintPropMatcher = TypeHintPropMatcher;
            }
            /// <summary>
            /// BackSlash is checked before TypeHint, so a BackSlash disagreement returns Fail
            /// without TypeHint ever being matched.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PyArrowExpr)
                {
                var _ = (PyArrowExpr)compound;
                result = new MatchResult(true);
                    // Matched only when the node has a BackSlash and the pattern specifies one; in
                    // that case the atom matcher decides.
                    if (_.BackSlash.HasValue && this.BackSlashPropMatcher.Specified)
                    {
                        var subMatchResult = this.BackSlashPropMatcher.Matcher.MatchAtom(_.BackSlash.Value);
                        if (!subMatchResult.Success)
                        {
                            return subMatchResult;
                        }
                        result = result.Combine(subMatchResult);
                    }
                    else if (!_.BackSlash.HasValue && !this.BackSlashPropMatcher.Specified)
                    {
                        var subMatchResult = new MatchResult(true);
                        if (!subMatchResult.Success)
                        {
                            return subMatchResult;
                        }
                        result = result.Combine(subMatchResult);
                    }
                    else
                    {
                        // Presence disagreement on BackSlash: the node fails here.
                        var subMatchResult = MatchResult.Fail;
                        if (!subMatchResult.Success)
                        {
                            return subMatchResult;
                        }
                        result = result.Combine(subMatchResult);
                    }
                {
                    // TypeHint has no optional wrapper, so its matcher runs on every PyArrowExpr
                    // that got past the BackSlash check.
                    var subMatchResult = this.TypeHintPropMatcher.MatchCompound(_.TypeHint);
                    if (!subMatchResult.Success)
                    {
                        return subMatchResult;
                    }
                    result = result.Combine(subMatchResult);
                }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Nests the TypeHint enumeration inside each BackSlash alternative, so TypeHint
            /// matching starts from the state left by BackSlash. Two BackSlash states with three
            /// TypeHint matches each give up to six results, grouped by BackSlash state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var backtrackingMatchResult = currBs;
                if (compound is PyArrowExpr)
                {
                var _ = (PyArrowExpr)compound;
                    if (_.BackSlash.HasValue && this.BackSlashPropMatcher.Specified)
                    {
                        var nextBacktrackingMatchResult = this.BackSlashPropMatcher.Matcher.MultiMatchAtom(_.BackSlash.Value, backtrackingMatchResult, ctxt);
                        foreach (var _out1 in nextBacktrackingMatchResult)
                        {
                            backtrackingMatchResult = _out1;
                            {
                                {
                                    // Each TypeHint alternative builds on the state from the
                                    // current BackSlash alternative, not on currBs.
                                    var nextBacktrackingMatchResult1 = this.TypeHintPropMatcher.MultiMatchCompound(_.TypeHint, backtrackingMatchResult, ctxt);
                                    foreach (var _out2 in nextBacktrackingMatchResult1)
                                    {
                                        backtrackingMatchResult = _out2;
                                        {
                                            yield return backtrackingMatchResult;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (!_.BackSlash.HasValue && !this.BackSlashPropMatcher.Specified)
                    {
                        // No BackSlash on either side, so the current state is passed straight on
                        // as the only starting point for TypeHint.
                        var nextBacktrackingMatchResult = MatchResult.SingleElementSequence(backtrackingMatchResult);
                        foreach (var _out1 in nextBacktrackingMatchResult)
                        {
                            backtrackingMatchResult = _out1;
                            {
                                {
                                    var nextBacktrackingMatchResult1 = this.TypeHintPropMatcher.MultiMatchCompound(_.TypeHint, backtrackingMatchResult, ctxt);
                                    foreach (var _out2 in nextBacktrackingMatchResult1)
                                    {
                                        backtrackingMatchResult = _out2;
                                        {
                                            yield return backtrackingMatchResult;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A BackSlash disagreement ends the enumeration with no results, the
                        // backtracking counterpart of the Fail returned by Match.
                        yield break;
                    }
                }
            }
            /// <summary>
            /// Writes "(PyArrowExpr _: ((@`_.BackSlash` :B)&amp;(@`_.TypeHint` :T)))" for
            /// sub-patterns B and T, in the same order the properties are matched.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyArrowExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.BackSlash` :");
                this.BackSlashPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TypeHint` :");
                this.TypeHintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for the PyFuncDef
        /// </summary>
        public partial class PyFuncDefMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional matchers and required IMatchers are kept in PyFuncDef property order, and
            /// Match consults them in that order.
            /// </summary>
            private OptionMatcher DecoratorsPropMatcher;
            private OptionMatcher AsyncPropMatcher;
            private IMatcher NamePropMatcher;
            private OptionMatcher ParamsPropMatcher;
            private OptionMatcher ArrowExprPropMatcher;
            private OptionMatcher BackSlashPropMatcher;
            private OptionMatcher FuncTypeCommentPropMatcher;
            private IMatcher BlockPropMatcher;
            /// <summary>
            /// Takes the eight property matchers in the order they are matched; several parameters
            /// share the OptionMatcher type, so two of them passed in the wrong order would still
            /// compile and would silently test the wrong properties.
            /// </summary>
            public PyFuncDefMatcher(OptionMatcher DecoratorsPropMatcher, OptionMatcher AsyncPropMatcher, IMatcher NamePropMatcher, OptionMatcher ParamsPropMatcher, OptionMatcher ArrowExprPropMatcher, OptionMatcher BackSlashPropMatcher, OptionMatcher FuncTypeCommentPropMatcher, IMatcher BlockPropMatcher)
            {
                this.DecoratorsPropMatcher = DecoratorsPropMatcher;
                this.AsyncPropMatcher = AsyncPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.ParamsPropMatcher = ParamsPropMatcher;
                this.ArrowExprPropMatcher = ArrowExprPropMatcher;
                this.BackSlashPropMatcher = BackSlashPropMatcher;
                this.FuncTypeCommentPropMatcher = FuncTypeCommentPropMatcher;
                this.BlockPropMatcher = BlockPropMatcher;
            }
            /// <summary>
            /// Checks eight properties in order: Decorators, Async, Name, Params, ArrowExpr,
            /// BackSlash, FuncTypeComment, Block. The first failure returns at once, so a node
            /// whose Decorators has no value fails against a pattern that specifies decorators
            /// before Name or Block is looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PyFuncDef)
                {
                var _ = (PyFuncDef)compound;
                result = new MatchResult(true);
                    if (_.Decorators.HasValue && this.DecoratorsPropMatcher.Specified)
                    {
                        // Decorators is a compound, so the wrapped matcher's compound entry point
                        // is used, unlike the atom-valued Async and BackSlash.
                        var subMatchResult = this.DecoratorsPropMatcher.Matcher.MatchCompound(_.Decorators.Value);
                        if (!subMatchResult.Success)
                        {
                            return subMatchResult;
                        }
                        result = result.Combine(subMatchResult);
                    }
                    else if (!_.Decorators.HasValue && !this.DecoratorsPropMatcher.Specified)
                    {
                        var subMatchResult = new MatchResult(true);
                        if (!subMatchResult.Success)
                        {
                            return subMatchResult;
                        }
                        result = result.Combine(subMatchResult);
                    }
                    else
                    {
                        // Decorators present on only one side, node or pattern: the function
                        // definition does not match.
                        var subMatchResult = MatchResult.Fail;
                        if (!subMatchResult.Success)
                        {
                            return subMatchResult;
                        }
                        result = result.Combine(subMatchResult);
                    }
                    if (_.Async.HasValue && this.AsyncPropMatcher.Specified)
                    {
                        // Async is an atom and goes through the atom entry point when both the
                        // value and the pattern matcher are present.
                        var subMatchResult = this.AsyncPropMatcher.Matcher.MatchAtom(_.Async.Value);
                        if (!subMatchResult.Success)
                        {
                            return subMatchResult;
                        }
                        result = result.Combine(subMatchResult);
                    }
                    else if (!_.Async.HasValue && !this.AsyncPropMatcher.Specified)
                    {
                        var subMatchResult = new MatchResult(true);
                        if (!subMatchResult.Success)
                        {
                            return subMatchResult;
                        }
                        result = result.Combine(subMatchResult);
                    }
                    else
                    {
                        // Disagreement on Async presence fails the match.
                        var subMatchResult = MatchResult.Fail;
                        if (!subMatchResult.Success)
                        {
                            return subMatchResult;
                        }
                        result = result.Combine(subMatchResult);
                    }
                {
                    // Name is required, so it is matched as an atom with no presence check.
                    var subMatchResult = this.NamePropMatcher.MatchAtom(_.Name);
                    if (!subMatchResult.Success)
                    {
                        return subMatchResult;
                    }
                    result = result.Combine(subMatchResult);
                }
                    if (_.Params.HasValue && this.ParamsPropMatcher.Specified)
                    {
                        // Params is only matched when the node has parameters and the pattern
                        // specifies a matcher for them.
                        var subMatchResult = this.ParamsPropMatcher.Matcher.MatchCompound(_.Params.Value);
                        if (!subMatchResult.Success)
                        {
                            return subMatchResult;
                        }
                        result = result.Combine(subMatchResult);
                    }
                    else if (!_.Params.HasValue && !this.ParamsPropMatcher.Specified)
                    {
                        var subMatchResult = new MatchResult(true);
                        if (!subMatchResult.Success)
                        {
                            return subMatchResult;
                        }
                        result = result.Combine(subMatchResult);
                    }
                    else
                    {
                        // Params present on only one side ends the match with Fail.
                        var subMatchResult = MatchResult.Fail;
                        if (!subMatchResult.Success)
                        {
                            return subMatchResult;
                        }
                        result = result.Combine(subMatchResult);
                    }
                    if (_.ArrowExpr.HasValue && this.ArrowExprPropMatcher.Specified)
                    {
                        // ArrowExpr holds a compound node; a matcher such as PyArrowExprMatcher
                        // above can be the wrapped matcher here.
                        var subMatchResult = this.ArrowExprPropMatcher.Matcher.MatchCompound(_.ArrowExpr.Value);
                        if (!subMatchResult.Success)
                        {
                            return subMatchResult;
                        }
                        result = result.Combine(subMatchResult);
                    }
                    else if (!_.ArrowExpr.HasValue && !this.ArrowExprPropMatcher.Specified)
                    {
                        var subMatchResult = new MatchResult(true);
                        if (!subMatchResult.Success)
                        {
                            return subMatchResult;
                        }
                        result = result.Combine(subMatchResult);
                    }
                    else
                    {
                        // ArrowExpr presence disagreement fails.
                        var subMatchResult = MatchResult.Fail;
                        if (!subMatchResult.Success)
                        {
                            return subMatchResult;
                        }
                        result = result.Combine(subMatchResult);
                    }
                    if (_.BackSlash.HasValue && this.BackSlashPropMatcher.Specified)
                    {
                        // BackSlash is matched as an atom only when both the node and the pattern
                        // have one.
                        var subMatchResult = this.BackSlashPropMatcher.Matcher.MatchAtom(_.BackSlash.Value);
                        if (!subMatchResult.Success)
                        {
                            return subMatchResult;
                        }
                        result = result.Combine(subMatchResult);
                    }
                    else if (!_.BackSlash.HasValue && !this.BackSlashPropMatcher.Specified)
                    {
                        var subMatchResult = new MatchResult(true);
                        if (!subMatchResult.Success)
                        {
                            return subMatchResult;
                        }
                        result = result.Combine(subMatchResult);
                    }
                    else
                    {
                        // BackSlash present on only one side fails the match.
                        var subMatchResult = MatchResult.Fail;
                        if (!subMatchResult.Success)
                        {
                            return subMatchResult;
                        }
                        result = result.Combine(subMatchResult);
                    }
                    if (_.FuncTypeComment.HasValue && this.FuncTypeCommentPropMatcher.Specified)
                    {
                        // FuncTypeComment is matched as a compound when both sides have it.
                        var subMatchResult = this.FuncTypeCommentPropMatcher.Matcher.MatchCompound(_.FuncTypeComment.Value);
                        if (!subMatchResult.Success)
                        {
                            return subMatchResult;
                        }
                        result = result.Combine(subMatchResult);
                    }
                    else if (!_.FuncTypeComment.HasValue && !this.FuncTypeCommentPropMatcher.Specified)
                    {
                        var subMatchResult = new MatchResult(true);
                        if (!subMatchResult.Success)
                        {
                            return subMatchResult;
                        }
                        result = result.Combine(subMatchResult);
                    }
                    else
                    {
                        // FuncTypeComment presence disagreement fails.
                        var subMatchResult = MatchResult.Fail;
                        if (!subMatchResult.Success)
                        {
                            return subMatchResult;
                        }
                        result = result.Combine(subMatchResult);
                    }
                {
                    // Block is required and checked last, so it only runs after every earlier
                    // property has matched.
                    var subMatchResult = this.BlockPropMatcher.MatchCompound(_.Block);
                    if (!subMatchResult.Success)
                    {
                        return subMatchResult;
                    }
                    result = result.Combine(subMatchResult);
                }
                }
                else
                {
                    // Nodes that are not PyFuncDef fail without any property being examined.
                    result = MatchResult.Fail;
                }
                return result;
            }
        }
    }
}
