/*
 * Nested matchers that test syntax-tree nodes against patterns, one matcher per node type, each
 * built from child matchers for that node's properties. Every matcher first checks the node's
 * runtime type, then visits the properties in a fixed order. Match stops at the first failing
 * property and otherwise merges every property result into one. MultiMatchCompound threads a
 * running binding result through nested loops, so each child sees the bindings of the properties
 * before it, and it yields one result per combination of alternatives. Optional properties succeed
 * only when presence in the node agrees with whether the pattern specifies them, and
 * GenerateMatchinePattern writes the same structure back as pattern text by recursing into the
 * child matchers.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Text;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region Generated Matchers
        public partial class OraPlPredClauseSeqWhenMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Lazily yields each way the BooleanExpr child matcher can match, each one starting
            /// from the caller's bindings. A node of any other type yields an empty sequence rather
            /// than a failure result, so callers must treat "no results" as the failure signal.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Running result: it starts as the caller's bindings and is replaced by each child
                // result just before that result is yielded.
                var match = currBs;
                if (compound is OraPlPredClauseSeqWhen assigned)
                {
                    // Each child result is already built on top of currBs, so it is passed through
                    // unchanged; with a single property there is no further nesting and the
                    // child's alternatives are exactly this matcher's alternatives.
                    foreach (var subMatch in BooleanExprPropMatcher.MultiMatchCompound(assigned.BooleanExpr, match, ctxt))
                    {
                        match = subMatch;
                        yield return match;
                    };
                };
            }
            
            /// <summary>
            /// Appends pattern text for this node: the type name with the placeholder `_`, then one
            /// clause for BooleanExpr whose body the child matcher writes. If the child writes X,
            /// the output is (OraPlPredClauseSeqWhen _: ((@`_.BooleanExpr` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The three closing parentheses at the end balance this one, the one after the
                // colon and the one opening the property clause; changing one side without the
                // other leaves unbalanced pattern text.
                builder.Append("(");
                builder.Append("OraPlPredClauseSeqWhen _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.BooleanExpr` :");
                BooleanExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }
        /// <summary>
        /// Matches OraPlPredClauseSeqWhile nodes by their one property, BooleanExpr, which is read
        /// with no presence check; it has the same shape as the When matcher above plus a
        /// single-result Match.
        /// </summary>
        public class OraPlPredClauseSeqWhileMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher for BooleanExpr, assigned once by the constructor and used by Match,
            /// MultiMatchCompound and pattern generation alike.
            /// </summary>
            IMatcher BooleanExprPropMatcher;
            public OraPlPredClauseSeqWhileMatcher(IMatcher BooleanExprPropMatcher)
            {
                this.BooleanExprPropMatcher = BooleanExprPropMatcher;
            }
            
            
            /// <summary>
            /// Single-result match: returns MatchResult.Fail for any other node type, the child's
            /// own failing result when BooleanExpr does not match, or a fresh success combined with
            /// the child's result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlPredClauseSeqWhile assigned)
                {
                    // A fresh success serves as the seed that each property result is combined
                    // into.
                    var result = new MatchResult(true);
                    // Match BooleanExprPropMatcher with BooleanExpr
                    var BooleanExprPropMatcherResult = BooleanExprPropMatcher.MatchCompound(assigned.BooleanExpr);

                    // The child's failure is returned as it is rather than wrapped, so callers
                    // receive whatever the child put into its failing result.
                    if (!BooleanExprPropMatcherResult.Success)
                    {
                        return BooleanExprPropMatcherResult;
                    }

                    // Only the value Combine returns is kept, by reassigning result, and that
                    // value is what the caller receives.
                    result = result.Combine(BooleanExprPropMatcherResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Lazy counterpart of Match: one yielded result per alternative the child finds for
            /// BooleanExpr, each extending currBs; another node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var match = currBs;
                if (compound is OraPlPredClauseSeqWhile assigned)
                {
                    foreach (var subMatch in BooleanExprPropMatcher.MultiMatchCompound(assigned.BooleanExpr, match, ctxt))
                    {
                        match = subMatch;
                        yield return match;
                    };
                };
            }
            
            /// <summary>
            /// Writes (OraPlPredClauseSeqWhile _: ((@`_.BooleanExpr` :X))) when the child writes X,
            /// the same layout as the When matcher with a different type name.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlPredClauseSeqWhile _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.BooleanExpr` :");
                BooleanExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }
        /// <summary>
        /// Matches OraPlQualIterationCtl nodes through four properties in a fixed order: the
        /// optional atom Reverse, the IterationControl compound read with no presence check, and
        /// the optional compounds PredClauseWhile and PredClauseWhen.
        /// </summary>
        public class OraPlQualIterationCtlMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional properties use OptionMatcher, whose Specified flag says whether the pattern
            /// expects the property to be present and whose Matcher is consulted only when both
            /// sides have it.
            /// </summary>
            OptionMatcher ReversePropMatcher;
            IMatcher IterationControlPropMatcher;
            OptionMatcher PredClauseWhilePropMatcher;
            OptionMatcher PredClauseWhenPropMatcher;
            public OraPlQualIterationCtlMatcher(OptionMatcher ReversePropMatcher, IMatcher IterationControlPropMatcher, OptionMatcher PredClauseWhilePropMatcher, OptionMatcher PredClauseWhenPropMatcher)
            {
                this.ReversePropMatcher = ReversePropMatcher;
                this.IterationControlPropMatcher = IterationControlPropMatcher;
                this.PredClauseWhilePropMatcher = PredClauseWhilePropMatcher;
                this.PredClauseWhenPropMatcher = PredClauseWhenPropMatcher;
            }
            
            
            /// <summary>
            /// Checks Reverse, IterationControl, PredClauseWhile and PredClauseWhen in that order
            /// and returns at the first failure, so matchers after a failing one are never run.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlQualIterationCtl assigned)
                {
                    var result = new MatchResult(true);
                    // Match ReversePropMatcher with Reverse
                    IMatchResult ReversePropMatcherResult;
                    // Optional rule, repeated for every optional property in this file: present in
                    // the node and specified in the pattern delegates to the child; absent and
                    // unspecified is a trivial success; any disagreement fails. For example a node
                    // with no Reverse against a pattern that specifies Reverse fails here without
                    // calling the child.
                    if (assigned.Reverse.HasValue && ReversePropMatcher.Specified)
                    {
                        // Reverse holds an atom rather than a compound, so it goes through
                        // MatchAtom.
                        ReversePropMatcherResult = ReversePropMatcher.Matcher.MatchAtom(assigned.Reverse.Value);
                    }
                    else if (!assigned.Reverse.HasValue && !ReversePropMatcher.Specified)
                    {
                        // A fresh success keeps the absent case on the same combine path as the
                        // present case.
                        ReversePropMatcherResult = new MatchResult(true);
                    }
                    else
                    {
                        ReversePropMatcherResult = MatchResult.Fail;
                    }

                    if (!ReversePropMatcherResult.Success)
                    {
                        return ReversePropMatcherResult;
                    }

                    result = result.Combine(ReversePropMatcherResult);
                    // Match IterationControlPropMatcher with IterationControl
                    var IterationControlPropMatcherResult = IterationControlPropMatcher.MatchCompound(assigned.IterationControl);

                    // IterationControl has no presence check, so its matcher is called for every
                    // node of this type that gets past Reverse.
                    if (!IterationControlPropMatcherResult.Success)
                    {
                        return IterationControlPropMatcherResult;
                    }

                    result = result.Combine(IterationControlPropMatcherResult);
                    // Match PredClauseWhilePropMatcher with PredClauseWhile
                    IMatchResult PredClauseWhilePropMatcherResult;
                    if (assigned.PredClauseWhile.HasValue && PredClauseWhilePropMatcher.Specified)
                    {
                        // PredClauseWhile holds a compound, so unlike Reverse it goes through
                        // MatchCompound.
                        PredClauseWhilePropMatcherResult = PredClauseWhilePropMatcher.Matcher.MatchCompound(assigned.PredClauseWhile.Value);
                    }
                    else if (!assigned.PredClauseWhile.HasValue && !PredClauseWhilePropMatcher.Specified)
                    {
                        PredClauseWhilePropMatcherResult = new MatchResult(true);
                    }
                    else
                    {
                        PredClauseWhilePropMatcherResult = MatchResult.Fail;
                    }

                    if (!PredClauseWhilePropMatcherResult.Success)
                    {
                        return PredClauseWhilePropMatcherResult;
                    }

                    result = result.Combine(PredClauseWhilePropMatcherResult);
                    // Match PredClauseWhenPropMatcher with PredClauseWhen
                    IMatchResult PredClauseWhenPropMatcherResult;
                    if (assigned.PredClauseWhen.HasValue && PredClauseWhenPropMatcher.Specified)
                    {
                        // PredClauseWhen is likewise a compound and is matched with MatchCompound
                        // only when both sides have it.
                        PredClauseWhenPropMatcherResult = PredClauseWhenPropMatcher.Matcher.MatchCompound(assigned.PredClauseWhen.Value);
                    }
                    else if (!assigned.PredClauseWhen.HasValue && !PredClauseWhenPropMatcher.Specified)
                    {
                        PredClauseWhenPropMatcherResult = new MatchResult(true);
                    }
                    else
                    {
                        PredClauseWhenPropMatcherResult = MatchResult.Fail;
                    }

                    if (!PredClauseWhenPropMatcherResult.Success)
                    {
                        return PredClauseWhenPropMatcherResult;
                    }

                    // Reaching this point means all four checks passed, and result now carries
                    // each property's contribution in property order.
                    result = result.Combine(PredClauseWhenPropMatcherResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Backtracking match: nested loops run Reverse, IterationControl, PredClauseWhile and
            /// PredClauseWhen in that order, and each level starts from the result of the level
            /// above, so bindings made earlier are visible later. The number yielded is the product
            /// of the alternatives at each level; 1 Reverse result, 2 IterationControl results, 1
            /// PredClauseWhile result and 3 PredClauseWhen results yield 6.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Decompose the compound into the properties to match
                var match = currBs;
                if (compound is OraPlQualIterationCtl assigned)
                {
                    IEnumerable<IMatchResult> ReversePropMatcherResult;
                    // The presence check for Reverse runs before anything is enumerated, so a
                    // disagreement produces an empty sequence.
                    if (assigned.Reverse.HasValue && ReversePropMatcher.Specified)
                    {
                        ReversePropMatcherResult = ReversePropMatcher.Matcher.MultiMatchAtom(assigned.Reverse.Value, match, ctxt);
                    }
                    else if (!assigned.Reverse.HasValue && !ReversePropMatcher.Specified)
                    {
                        // With Reverse absent on both sides, a one-element sequence holding the
                        // current bindings lets the loop below run once and pass them on
                        // unchanged.
                        var subMatch = MatchResult.SingleElementSequence(match);
                        ReversePropMatcherResult = subMatch;
                    }
                    else
                    {
                        // yield break ends the whole enumeration; at this point nothing has been
                        // yielded yet.
                        yield break;
                    }

                    foreach (var ReversePropMatcherMatch in ReversePropMatcherResult)
                    {
                        // match is reset to each outer alternative before the inner call, so each
                        // new IterationControl enumeration starts from that alternative rather
                        // than from bindings left by a previous inner iteration.
                        match = ReversePropMatcherMatch;
                        foreach (var subMatch in IterationControlPropMatcher.MultiMatchCompound(assigned.IterationControl, match, ctxt))
                        {
                            match = subMatch;
                            IEnumerable<IMatchResult> PredClauseWhilePropMatcherResult;
                            if (assigned.PredClauseWhile.HasValue && PredClauseWhilePropMatcher.Specified)
                            {
                                PredClauseWhilePropMatcherResult = PredClauseWhilePropMatcher.Matcher.MultiMatchCompound(assigned.PredClauseWhile.Value, match, ctxt);
                            }
                            else if (!assigned.PredClauseWhile.HasValue && !PredClauseWhilePropMatcher.Specified)
                            {
                                var subMatch1 = MatchResult.SingleElementSequence(match);
                                PredClauseWhilePropMatcherResult = subMatch1;
                            }
                            else
                            {
                                // The presence check depends only on the node and the pattern, not
                                // on the bindings, so if it fails it fails on the first pass,
                                // before anything is yielded; ending the whole enumeration
                                // therefore gives the same outcome as skipping every branch.
                                yield break;
                            }

                            foreach (var PredClauseWhilePropMatcherMatch in PredClauseWhilePropMatcherResult)
                            {
                                match = PredClauseWhilePropMatcherMatch;
                                IEnumerable<IMatchResult> PredClauseWhenPropMatcherResult;
                                if (assigned.PredClauseWhen.HasValue && PredClauseWhenPropMatcher.Specified)
                                {
                                    PredClauseWhenPropMatcherResult = PredClauseWhenPropMatcher.Matcher.MultiMatchCompound(assigned.PredClauseWhen.Value, match, ctxt);
                                }
                                else if (!assigned.PredClauseWhen.HasValue && !PredClauseWhenPropMatcher.Specified)
                                {
                                    var subMatch2 = MatchResult.SingleElementSequence(match);
                                    PredClauseWhenPropMatcherResult = subMatch2;
                                }
                                else
                                {
                                    // The same reasoning holds for PredClauseWhen: this point is
                                    // first reached on the first full path, before any yield.
                                    yield break;
                                }

                                foreach (var PredClauseWhenPropMatcherMatch in PredClauseWhenPropMatcherResult)
                                {
                                    match = PredClauseWhenPropMatcherMatch;
                                    // Only a path through all four properties yields, so every
                                    // result reflects all of them.
                                    yield return match;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// With children writing R, I, W and N this produces (OraPlQualIterationCtl _:
            /// ((@`_.Reverse` :R)&amp;(@`_.IterationControl` :I)&amp;(@`_.PredClauseWhile`
            /// :W)&amp;(@`_.PredClauseWhen` :N))). For optional properties the OptionMatcher
            /// itself, not its Matcher, is asked to write its text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlQualIterationCtl _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Reverse` :");
                ReversePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Property clauses are joined by '&' in the same order the matching methods visit
                // them.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IterationControl` :");
                IterationControlPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PredClauseWhile` :");
                PredClauseWhilePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PredClauseWhen` :");
                PredClauseWhenPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches OraPlRepeatExpr nodes by an optional atom Repeat followed by an Expr compound
        /// read with no presence check.
        /// </summary>
        public class OraPlRepeatExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Repeat uses an OptionMatcher because the node may lack it; Expr uses a plain
            /// IMatcher.
            /// </summary>
            OptionMatcher RepeatPropMatcher;
            IMatcher ExprPropMatcher;
            public OraPlRepeatExprMatcher(OptionMatcher RepeatPropMatcher, IMatcher ExprPropMatcher)
            {
                this.RepeatPropMatcher = RepeatPropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
            }
            
            
            /// <summary>
            /// Repeat is checked first under the optional rule and Expr second; the first failing
            /// result is returned as it is, so a Repeat disagreement never reaches the Expr
            /// matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlRepeatExpr assigned)
                {
                    var result = new MatchResult(true);
                    // Match RepeatPropMatcher with Repeat
                    IMatchResult RepeatPropMatcherResult;
                    if (assigned.Repeat.HasValue && RepeatPropMatcher.Specified)
                    {
                        // Repeat holds an atom, so it is matched with MatchAtom.
                        RepeatPropMatcherResult = RepeatPropMatcher.Matcher.MatchAtom(assigned.Repeat.Value);
                    }
                    else if (!assigned.Repeat.HasValue && !RepeatPropMatcher.Specified)
                    {
                        RepeatPropMatcherResult = new MatchResult(true);
                    }
                    else
                    {
                        RepeatPropMatcherResult = MatchResult.Fail;
                    }

                    if (!RepeatPropMatcherResult.Success)
                    {
                        return RepeatPropMatcherResult;
                    }

                    result = result.Combine(RepeatPropMatcherResult);
                    // Match ExprPropMatcher with Expr
                    var ExprPropMatcherResult = ExprPropMatcher.MatchCompound(assigned.Expr);

                    if (!ExprPropMatcherResult.Success)
                    {
                        return ExprPropMatcherResult;
                    }

                    result = result.Combine(ExprPropMatcherResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Two nested levels: every Repeat alternative, or the single pass-through when Repeat
            /// is absent on both sides, is extended by every Expr alternative; 2 Repeat results
            /// with 3 Expr results each yield 6.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Decompose the compound into the properties to match
                var match = currBs;
                if (compound is OraPlRepeatExpr assigned)
                {
                    IEnumerable<IMatchResult> RepeatPropMatcherResult;
                    if (assigned.Repeat.HasValue && RepeatPropMatcher.Specified)
                    {
                        RepeatPropMatcherResult = RepeatPropMatcher.Matcher.MultiMatchAtom(assigned.Repeat.Value, match, ctxt);
                    }
                    else if (!assigned.Repeat.HasValue && !RepeatPropMatcher.Specified)
                    {
                        var subMatch = MatchResult.SingleElementSequence(match);
                        RepeatPropMatcherResult = subMatch;
                    }
                    else
                    {
                        // A presence disagreement on Repeat ends the sequence before the Expr
                        // matcher is ever called.
                        yield break;
                    }

                    foreach (var RepeatPropMatcherMatch in RepeatPropMatcherResult)
                    {
                        match = RepeatPropMatcherMatch;
                        // Expr is enumerated afresh from each Repeat alternative, so bindings made
                        // while matching Repeat are visible to it.
                        foreach (var subMatch in ExprPropMatcher.MultiMatchCompound(assigned.Expr, match, ctxt))
                        {
                            match = subMatch;
                            yield return match;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (OraPlRepeatExpr _: ((@`_.Repeat` :R)&amp;(@`_.Expr` :E))) when the children
            /// write R and E.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlRepeatExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Repeat` :");
                RepeatPropMatcher.GenerateMatchinePattern(builder);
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
        /// <summary>
        /// Matches OraPlSteppedControl nodes by two compounds read with no presence check,
        /// LowerBound and UpperBound, then an optional atom By and an optional compound Step.
        /// </summary>
        public class OraPlSteppedControlMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The bound matchers are plain IMatcher and are called without a presence check; By
            /// and Step use OptionMatcher.
            /// </summary>
            IMatcher LowerBoundPropMatcher;
            IMatcher UpperBoundPropMatcher;
            OptionMatcher ByPropMatcher;
            OptionMatcher StepPropMatcher;
            public OraPlSteppedControlMatcher(IMatcher LowerBoundPropMatcher, IMatcher UpperBoundPropMatcher, OptionMatcher ByPropMatcher, OptionMatcher StepPropMatcher)
            {
                this.LowerBoundPropMatcher = LowerBoundPropMatcher;
                this.UpperBoundPropMatcher = UpperBoundPropMatcher;
                this.ByPropMatcher = ByPropMatcher;
                this.StepPropMatcher = StepPropMatcher;
            }
            
            
            /// <summary>
            /// Bounds are checked before the optional properties; with a failing LowerBound neither
            /// UpperBound nor the options are examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlSteppedControl assigned)
                {
                    var result = new MatchResult(true);
                    // Match LowerBoundPropMatcher with LowerBound
                    var LowerBoundPropMatcherResult = LowerBoundPropMatcher.MatchCompound(assigned.LowerBound);

                    if (!LowerBoundPropMatcherResult.Success)
                    {
                        return LowerBoundPropMatcherResult;
                    }

                    result = result.Combine(LowerBoundPropMatcherResult);
                    // Match UpperBoundPropMatcher with UpperBound
                    var UpperBoundPropMatcherResult = UpperBoundPropMatcher.MatchCompound(assigned.UpperBound);

                    if (!UpperBoundPropMatcherResult.Success)
                    {
                        return UpperBoundPropMatcherResult;
                    }

                    result = result.Combine(UpperBoundPropMatcherResult);
                    // Match ByPropMatcher with By
                    IMatchResult ByPropMatcherResult;
                    // By is an atom and Step a compound, so they go through MatchAtom and
                    // MatchCompound respectively.
                    if (assigned.By.HasValue && ByPropMatcher.Specified)
                    {
                        ByPropMatcherResult = ByPropMatcher.Matcher.MatchAtom(assigned.By.Value);
                    }
                    else if (!assigned.By.HasValue && !ByPropMatcher.Specified)
                    {
                        ByPropMatcherResult = new MatchResult(true);
                    }
                    else
                    {
                        ByPropMatcherResult = MatchResult.Fail;
                    }

                    if (!ByPropMatcherResult.Success)
                    {
                        return ByPropMatcherResult;
                    }

                    result = result.Combine(ByPropMatcherResult);
                    // Match StepPropMatcher with Step
                    IMatchResult StepPropMatcherResult;
                    if (assigned.Step.HasValue && StepPropMatcher.Specified)
                    {
                        StepPropMatcherResult = StepPropMatcher.Matcher.MatchCompound(assigned.Step.Value);
                    }
                    else if (!assigned.Step.HasValue && !StepPropMatcher.Specified)
                    {
                        StepPropMatcherResult = new MatchResult(true);
                    }
                    else
                    {
                        StepPropMatcherResult = MatchResult.Fail;
                    }

                    if (!StepPropMatcherResult.Success)
                    {
                        return StepPropMatcherResult;
                    }

                    result = result.Combine(StepPropMatcherResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Four nested levels in property order. Because the presence checks for By and Step
            /// sit inside the bound loops, both bound matchers are enumerated up to their first
            /// alternatives before a By or Step disagreement is found; the enumeration still ends
            /// before any yield.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Decompose the compound into the properties to match
                var match = currBs;
                if (compound is OraPlSteppedControl assigned)
                {
                    foreach (var subMatch in LowerBoundPropMatcher.MultiMatchCompound(assigned.LowerBound, match, ctxt))
                    {
                        match = subMatch;
                        // UpperBound is re-enumerated from scratch for each LowerBound
                        // alternative, starting from that alternative's bindings.
                        foreach (var subMatch1 in UpperBoundPropMatcher.MultiMatchCompound(assigned.UpperBound, match, ctxt))
                        {
                            match = subMatch1;
                            IEnumerable<IMatchResult> ByPropMatcherResult;
                            if (assigned.By.HasValue && ByPropMatcher.Specified)
                            {
                                ByPropMatcherResult = ByPropMatcher.Matcher.MultiMatchAtom(assigned.By.Value, match, ctxt);
                            }
                            else if (!assigned.By.HasValue && !ByPropMatcher.Specified)
                            {
                                var subMatch2 = MatchResult.SingleElementSequence(match);
                                ByPropMatcherResult = subMatch2;
                            }
                            else
                            {
                                // A By disagreement is independent of the bindings, so stopping
                                // here on the first pass gives no results at all.
                                yield break;
                            }

                            foreach (var ByPropMatcherMatch in ByPropMatcherResult)
                            {
                                match = ByPropMatcherMatch;
                                IEnumerable<IMatchResult> StepPropMatcherResult;
                                if (assigned.Step.HasValue && StepPropMatcher.Specified)
                                {
                                    StepPropMatcherResult = StepPropMatcher.Matcher.MultiMatchCompound(assigned.Step.Value, match, ctxt);
                                }
                                else if (!assigned.Step.HasValue && !StepPropMatcher.Specified)
                                {
                                    var subMatch3 = MatchResult.SingleElementSequence(match);
                                    StepPropMatcherResult = subMatch3;
                                }
                                else
                                {
                                    // A Step disagreement likewise ends the sequence on the first
                                    // full path, before any yield.
                                    yield break;
                                }

                                foreach (var StepPropMatcherMatch in StepPropMatcherResult)
                                {
                                    match = StepPropMatcherMatch;
                                    yield return match;
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// With children writing L, U, B and S this produces (OraPlSteppedControl _:
            /// ((@`_.LowerBound` :L)&amp;(@`_.UpperBound` :U)&amp;(@`_.By` :B)&amp;(@`_.Step`
            /// :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlSteppedControl _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LowerBound` :");
                LowerBoundPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UpperBound` :");
                UpperBoundPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.By` :");
                ByPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Step` :");
                StepPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }
        /// <summary>
        /// Matches OraPlDeterministicClause nodes on type alone; there are no properties to check
        /// and no child matchers to supply.
        /// </summary>
        public class OraPlDeterministicClauseMatcher : BaseTypeMatcher
        {
            public OraPlDeterministicClauseMatcher()
            {
            }
            
            
            /// <summary>
            /// Any node of this type succeeds with a fresh result that carries nothing from child
            /// matchers; any other node fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlDeterministicClause assigned)
                {
                    var result = new MatchResult(true);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Yields the caller's bindings exactly once for a node of this type, adding nothing,
            /// and yields nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Decompose the compound into the properties to match
                var match = currBs;
                if (compound is OraPlDeterministicClause assigned)
                {
                    yield return match;
                }
            }
            
            /// <summary>
            /// Writes only the type and placeholder, (OraPlDeterministicClause _), with no property
            /// section and no colon.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlDeterministicClause _");
                builder.Append(")");
            }
            
        }
        /// <summary>
        /// Matches OraPlParallelEnableClause nodes whose three properties are all optional: the
        /// atoms Lpar and Rpar around the compound PartitionArg.
        /// </summary>
        public class OraPlParallelEnableClauseMatcher : BaseTypeMatcher
        {
            OptionMatcher LparPropMatcher;
            OptionMatcher PartitionArgPropMatcher;
            OptionMatcher RparPropMatcher;
            public OraPlParallelEnableClauseMatcher(OptionMatcher LparPropMatcher, OptionMatcher PartitionArgPropMatcher, OptionMatcher RparPropMatcher)
            {
                this.LparPropMatcher = LparPropMatcher;
                this.PartitionArgPropMatcher = PartitionArgPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }
            
            
            /// <summary>
            /// Applies the optional rule to Lpar, PartitionArg and Rpar in that order. A node with
            /// none of them matches a pattern with none specified without calling any child, while
            /// a node that has PartitionArg but no Lpar fails at the Lpar check against a pattern
            /// that specifies all three.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlParallelEnableClause assigned)
                {
                    var result = new MatchResult(true);
                    // Match LparPropMatcher with Lpar
                    IMatchResult LparPropMatcherResult;
                    if (assigned.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        LparPropMatcherResult = LparPropMatcher.Matcher.MatchAtom(assigned.Lpar.Value);
                    }
                    else if (!assigned.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        LparPropMatcherResult = new MatchResult(true);
                    }
                    else
                    {
                        LparPropMatcherResult = MatchResult.Fail;
                    }

                    if (!LparPropMatcherResult.Success)
                    {
                        return LparPropMatcherResult;
                    }

                    result = result.Combine(LparPropMatcherResult);
                    // Match PartitionArgPropMatcher with PartitionArg
                    IMatchResult PartitionArgPropMatcherResult;
                    if (assigned.PartitionArg.HasValue && PartitionArgPropMatcher.Specified)
                    {
                        // PartitionArg holds a compound, so it goes through MatchCompound, while
                        // Lpar and Rpar use MatchAtom.
                        PartitionArgPropMatcherResult = PartitionArgPropMatcher.Matcher.MatchCompound(assigned.PartitionArg.Value);
                    }
                    else if (!assigned.PartitionArg.HasValue && !PartitionArgPropMatcher.Specified)
                    {
                        PartitionArgPropMatcherResult = new MatchResult(true);
                    }
                    else
                    {
                        PartitionArgPropMatcherResult = MatchResult.Fail;
                    }

                    if (!PartitionArgPropMatcherResult.Success)
                    {
                        return PartitionArgPropMatcherResult;
                    }

                    result = result.Combine(PartitionArgPropMatcherResult);
                    // Match RparPropMatcher with Rpar
                    IMatchResult RparPropMatcherResult;
                    if (assigned.Rpar.HasValue && RparPropMatcher.Specified)
                    {
                        RparPropMatcherResult = RparPropMatcher.Matcher.MatchAtom(assigned.Rpar.Value);
                    }
                    else if (!assigned.Rpar.HasValue && !RparPropMatcher.Specified)
                    {
                        RparPropMatcherResult = new MatchResult(true);
                    }
                    else
                    {
                        RparPropMatcherResult = MatchResult.Fail;
                    }

                    if (!RparPropMatcherResult.Success)
                    {
                        return RparPropMatcherResult;
                    }

                    result = result.Combine(RparPropMatcherResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Three nested levels; when a property is absent on both sides its level passes the
            /// current bindings through once, so a node and pattern with all three absent yield
            /// currBs exactly once.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Decompose the compound into the properties to match
                var match = currBs;
                if (compound is OraPlParallelEnableClause assigned)
                {
                    IEnumerable<IMatchResult> LparPropMatcherResult;
                    if (assigned.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        LparPropMatcherResult = LparPropMatcher.Matcher.MultiMatchAtom(assigned.Lpar.Value, match, ctxt);
                    }
                    else if (!assigned.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        var subMatch = MatchResult.SingleElementSequence(match);
                        LparPropMatcherResult = subMatch;
                    }
                    else
                    {
                        yield break;
                    }

                    foreach (var LparPropMatcherMatch in LparPropMatcherResult)
                    {
                        match = LparPropMatcherMatch;
                        IEnumerable<IMatchResult> PartitionArgPropMatcherResult;
                        if (assigned.PartitionArg.HasValue && PartitionArgPropMatcher.Specified)
                        {
                            PartitionArgPropMatcherResult = PartitionArgPropMatcher.Matcher.MultiMatchCompound(assigned.PartitionArg.Value, match, ctxt);
                        }
                        else if (!assigned.PartitionArg.HasValue && !PartitionArgPropMatcher.Specified)
                        {
                            var subMatch1 = MatchResult.SingleElementSequence(match);
                            PartitionArgPropMatcherResult = subMatch1;
                        }
                        else
                        {
                            // Reached only once an Lpar alternative exists; a PartitionArg
                            // disagreement ends the sequence before any yield.
                            yield break;
                        }

                        foreach (var PartitionArgPropMatcherMatch in PartitionArgPropMatcherResult)
                        {
                            match = PartitionArgPropMatcherMatch;
                            IEnumerable<IMatchResult> RparPropMatcherResult;
                            if (assigned.Rpar.HasValue && RparPropMatcher.Specified)
                            {
                                RparPropMatcherResult = RparPropMatcher.Matcher.MultiMatchAtom(assigned.Rpar.Value, match, ctxt);
                            }
                            else if (!assigned.Rpar.HasValue && !RparPropMatcher.Specified)
                            {
                                var subMatch2 = MatchResult.SingleElementSequence(match);
                                RparPropMatcherResult = subMatch2;
                            }
                            else
                            {
                                // Rpar disagreement is checked inside both outer loops but still
                                // occurs on the first full path, before anything is yielded.
                                yield break;
                            }

                            foreach (var RparPropMatcherMatch in RparPropMatcherResult)
                            {
                                match = RparPropMatcherMatch;
                                yield return match;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// With children writing A, P and B this produces (OraPlParallelEnableClause _:
            /// ((@`_.Lpar` :A)&amp;(@`_.PartitionArg` :P)&amp;(@`_.Rpar` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlParallelEnableClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PartitionArg` :");
                PartitionArgPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }
        public partial class OraPlPartitionArgumentByMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher for the Argument property, assigned once by the constructor.
            /// </summary>
            IMatcher ArgumentPropMatcher;
            /// <summary>
            /// Child matcher for the Value property, assigned once by the constructor.
            /// </summary>
            IMatcher ValuePropMatcher;
            /// <summary>
            /// Stores both child matchers as given; no null check is made, so a null argument is
            /// stored as null.
            /// </summary>
            public OraPlPartitionArgumentByMatcher(IMatcher ArgumentPropMatcher, IMatcher ValuePropMatcher)
            {
                this.ArgumentPropMatcher = ArgumentPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
            }
            
            
        }
        #endregion Generated Matchers
    }
}
