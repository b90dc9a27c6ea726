/*
 * Nested matcher classes that test whether an AST node has one given type and then check its
 * properties, in a fixed order, against sub-matchers passed to the constructor. Each matcher
 * answers in three ways. Match gives one combined result and stops at the first property that
 * fails. MultiMatchCompound lazily yields every way the properties can extend a set of incoming
 * bindings, by nesting one loop per property. GenerateMatchinePattern writes the pattern as text.
 * The sub-matchers are the only state, and they are only read after construction. Option matchers
 * handle properties that may be absent; choice matchers handle a property that holds one of two
 * kinds of value.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace Miberia.T12Data.Script.Ast.AMG
{
    /// <summary>
    /// MatcherProcessor class
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// TdsNotifyMatcher class
        /// </summary>
        public class TdsNotifyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the Point property. Its Specified flag says whether the pattern
            /// expects a Point value at all. Its Matcher is used only when the node has a Point and
            /// the flag is set.
            /// </summary>
            private OptionMatcher PointPropMatcher = null;
            /// <summary>
            /// Sub-matcher for the Set property, applied as an atom under the same presence rule as
            /// Point.
            /// </summary>
            private OptionMatcher SetPropMatcher = null;
            /// <summary>
            /// Sub-matcher for NotifyFirstParameter, applied as an atom.
            /// </summary>
            private OptionMatcher NotifyFirstParameterPropMatcher = null;
            /// <summary>
            /// Unlike the other three, this sub-matcher is used through the compound entry points,
            /// MatchCompound and MultiMatchCompound. The NotifySecondParameter value is matched as
            /// a nested node rather than as an atom.
            /// </summary>
            private OptionMatcher NotifySecondParameterPropMatcher = null;
            /// <summary>
            /// Initializes a new instance of the <see cref="TdsNotifyMatcher"/> class.
            /// </summary>
            public TdsNotifyMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher NotifyFirstParameterPropMatcher, OptionMatcher NotifySecondParameterPropMatcher)
            {
                // Each sub-matcher is stored as given. None may be null, because every matching
                // and pattern-generation method reads their members without a null check.
                this.PointPropMatcher = PointPropMatcher;
                this.SetPropMatcher = SetPropMatcher;
                this.NotifyFirstParameterPropMatcher = NotifyFirstParameterPropMatcher;
                this.NotifySecondParameterPropMatcher = NotifySecondParameterPropMatcher;
            }
            /// <summary>
            /// Calculates the match of a given object with the current pattern.
            /// </summary>
            /// <param name="compound">The object that must match the pattern.</param>
            /// <returns>
            /// Returns a match result that indicates whether the match has succeeded and
            /// the bindings of captured pattern variables with their associated subtrees.
            /// </returns>
            public override IMatchResult Match(ICompound compound)
            {
                // Holds the running combination of successful property results. It is returned
                // only when all four properties pass; a failing property returns its own failure
                // result instead.
                IMatchResult result;
                // A node of any other type fails at once, and no sub-matcher runs.
                if (compound is TdsNotify)
                {
                    IMatchResult resItem;
                    var termTyped = (TdsNotify)compound;
                    // Starts from a success with no bindings. Each property's result is then
                    // folded in with Combine, in the order Point, Set, NotifyFirstParameter,
                    // NotifySecondParameter.
                    result = new MatchResult(true);
                    // Four-way rule used for every optional property. Value present and matcher
                    // specified hands the value to the matcher. Value absent and matcher
                    // unspecified succeeds with no new bindings. Any other pairing fails. For
                    // example, a node with no Point checked against a pattern whose Point matcher
                    // is specified reaches the final else and fails.
                    if (termTyped.Point.HasValue && PointPropMatcher.Specified)
                    {
                        resItem = PointPropMatcher.Matcher.MatchAtom(termTyped.Point.Value);
                    }
                    else if (!termTyped.Point.HasValue && !PointPropMatcher.Specified)
                    {
                        resItem = new MatchResult(true);
                    }
                    else
                    {
                        resItem = MatchResult.Fail;
                    }
                    // Returns early, so later properties are not examined and their sub-matchers
                    // never run once one property fails.
                    if (!resItem.Success) return resItem;
                    // Combine merges this property's bindings into those gathered from the earlier
                    // properties.
                    result = result.Combine(resItem);
                    // Set is checked only after Point has passed, under the same presence rule.
                    if (termTyped.Set.HasValue && SetPropMatcher.Specified)
                    {
                        resItem = SetPropMatcher.Matcher.MatchAtom(termTyped.Set.Value);
                    }
                    else if (!termTyped.Set.HasValue && !SetPropMatcher.Specified)
                    {
                        resItem = new MatchResult(true);
                    }
                    else
                    {
                        resItem = MatchResult.Fail;
                    }
                    if (!resItem.Success) return resItem;
                    result = result.Combine(resItem);
                    // NotifyFirstParameter uses the same rule. A present value is matched as an
                    // atom.
                    if (termTyped.NotifyFirstParameter.HasValue && NotifyFirstParameterPropMatcher.Specified)
                    {
                        resItem = NotifyFirstParameterPropMatcher.Matcher.MatchAtom(termTyped.NotifyFirstParameter.Value);
                    }
                    else if (!termTyped.NotifyFirstParameter.HasValue && !NotifyFirstParameterPropMatcher.Specified)
                    {
                        resItem = new MatchResult(true);
                    }
                    else
                    {
                        resItem = MatchResult.Fail;
                    }
                    if (!resItem.Success) return resItem;
                    result = result.Combine(resItem);
                    if (termTyped.NotifySecondParameter.HasValue && NotifySecondParameterPropMatcher.Specified)
                    {
                        // The second parameter is matched as a compound, so its sub-matcher can
                        // look into the nested node's own properties.
                        resItem = NotifySecondParameterPropMatcher.Matcher.MatchCompound(termTyped.NotifySecondParameter.Value);
                    }
                    else if (!termTyped.NotifySecondParameter.HasValue && !NotifySecondParameterPropMatcher.Specified)
                    {
                        resItem = new MatchResult(true);
                    }
                    else
                    {
                        resItem = MatchResult.Fail;
                    }
                    if (!resItem.Success) return resItem;
                    // After this last merge, result holds the bindings captured from all four
                    // properties.
                    result = result.Combine(resItem);
                }
                else
                {
                    // Non-TdsNotify input produces the shared failure result rather than a new
                    // one.
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Calculates the possible matches of an object with the current pattern.
            /// </summary>
            /// <param name="compound">The object that must match the pattern.</param>
            /// <param name="currBs">The current common bindings, this next match result
            /// must extend if it succeeds.</param>
            /// <param name="ctxt">The match context.</param>
            /// <returns>
            /// Returns a sequence representing possible match results that indicates whether the match
            /// has succeeded and and the bindings of captured pattern variables with their associated subtrees.
            /// </returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // currBsPlus carries the bindings as they grow through the nested loops. Each
                // level overwrites it with the alternative it is exploring, and the innermost
                // level yields the fully extended bindings.
                IMatchResult currBsPlus = currBs;
                // If the node is not a TdsNotify, the iterator ends without yielding. Callers get
                // an empty sequence here, not a failure value as Match returns.
                if (compound is TdsNotify)
                {
                    var termTyped = (TdsNotify)compound;
                    IEnumerable<IMatchResult> resItems;
                    // Same presence rule as in Match. The difference is that a present and
                    // specified property gives a sequence of alternative extensions of the current
                    // bindings instead of a single result.
                    if (termTyped.Point.HasValue && PointPropMatcher.Specified)
                    {
                        resItems = PointPropMatcher.Matcher.MultiMatchAtom(termTyped.Point.Value, currBsPlus, ctxt);
                    }
                    else if (!termTyped.Point.HasValue && !PointPropMatcher.Specified)
                    {
                        // With neither a value nor a pattern, the incoming bindings pass through
                        // unchanged as a one-element sequence.
                        resItems = MatchResult.SingleElementSequence(currBsPlus);
                    }
                    else
                    {
                        // A mismatch between presence and specification means no match can exist,
                        // so the sequence ends empty.
                        yield break;
                    }
                    // Each nested foreach walks every alternative for one property, so the yielded
                    // results are all combinations in which each step extends the previous one.
                    // Reusing resItems for the inner sequences does not disturb this loop, because
                    // foreach evaluated its source once and keeps its own enumerator.
                    foreach (var resItemW in resItems)
                    {
                        // Each Point alternative becomes the starting bindings for Set, so later
                        // properties see what earlier ones captured.
                        currBsPlus = resItemW;
                        if (termTyped.Set.HasValue && SetPropMatcher.Specified)
                        {
                            resItems = SetPropMatcher.Matcher.MultiMatchAtom(termTyped.Set.Value, currBsPlus, ctxt);
                        }
                        else if (!termTyped.Set.HasValue && !SetPropMatcher.Specified)
                        {
                            resItems = MatchResult.SingleElementSequence(currBsPlus);
                        }
                        else
                        {
                            // break leaves the Point loop. No statement follows it, so the
                            // iterator then ends, with the same empty outcome as yield break. The
                            // check depends only on the node and the pattern, so the first pass
                            // already decides it.
                            break;
                        }
                        foreach (var resItemX in resItems)
                        {
                            currBsPlus = resItemX;
                            if (termTyped.NotifyFirstParameter.HasValue && NotifyFirstParameterPropMatcher.Specified)
                            {
                                // The NotifyFirstParameter alternatives are computed on top of the
                                // bindings from one Point alternative and one Set alternative.
                                resItems = NotifyFirstParameterPropMatcher.Matcher.MultiMatchAtom(termTyped.NotifyFirstParameter.Value, currBsPlus, ctxt);
                            }
                            else if (!termTyped.NotifyFirstParameter.HasValue && !NotifyFirstParameterPropMatcher.Specified)
                            {
                                resItems = MatchResult.SingleElementSequence(currBsPlus);
                            }
                            else
                            {
                                // A presence mismatch on NotifyFirstParameter ends the whole
                                // sequence. It does not depend on the bindings, so no other branch
                                // could succeed either.
                                yield break;
                            }
                            foreach (var resItemY in resItems)
                            {
                                currBsPlus = resItemY;
                                if (termTyped.NotifySecondParameter.HasValue && NotifySecondParameterPropMatcher.Specified)
                                {
                                    // Compound multi-match for the nested second parameter. It
                                    // extends the bindings built up from the three earlier
                                    // properties.
                                    resItems = NotifySecondParameterPropMatcher.Matcher.MultiMatchCompound(termTyped.NotifySecondParameter.Value, currBsPlus, ctxt);
                                }
                                else if (!termTyped.NotifySecondParameter.HasValue && !NotifySecondParameterPropMatcher.Specified)
                                {
                                    resItems = MatchResult.SingleElementSequence(currBsPlus);
                                }
                                else
                                {
                                    // A presence mismatch on the last property also ends the
                                    // sequence, before anything is yielded.
                                    yield break;
                                }
                                foreach (var resItemZ in resItems)
                                {
                                    currBsPlus = resItemZ;
                                    // Results are produced lazily, one complete set of bindings
                                    // per request. A caller that stops early never computes the
                                    // remaining alternatives.
                                    yield return currBsPlus;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Generates the matching pattern representation of the current object.
            /// </summary>
            /// <param name="builder">The builder for the pattern representation.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Writes text of the form (TdsNotify _: ((@`_.Point` :P)&(@`_.Set`
                // :S)&(@`_.NotifyFirstParameter` :F)&(@`_.NotifySecondParameter` :N))). P, S, F
                // and N are whatever each sub-matcher appends, and the clauses follow the order in
                // which Match checks the properties.
                builder.Append("(");
                builder.Append("TdsNotify _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                // The sub-matcher appends its own text into the same builder, so the pattern nests
                // without building intermediate strings.
                PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The ampersand joins the property clauses, one between each pair, none after the
                // last.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Set` :");
                SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NotifyFirstParameter` :");
                NotifyFirstParameterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NotifySecondParameter` :");
                NotifySecondParameterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closing parentheses close the clause group opened by ": (" and the
                // outer group opened first.
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// TdsNotifyParameterMatcher class
        /// </summary>
        public class TdsNotifyParameterMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Only one sub-matcher, for the optional LiteralParameter property, which is applied
            /// as an atom.
            /// </summary>
            private OptionMatcher LiteralParameterPropMatcher = null;
            /// <summary>
            /// Initializes a new instance of the <see cref="TdsNotifyParameterMatcher"/> class.
            /// </summary>
            public TdsNotifyParameterMatcher(OptionMatcher LiteralParameterPropMatcher)
            {
                // Stored as given. It must not be null, since every method below reads its
                // Specified flag or calls into it.
                this.LiteralParameterPropMatcher = LiteralParameterPropMatcher;
            }
            /// <summary>
            /// Calculates the match of a given object with the current pattern.
            /// </summary>
            /// <param name="compound">The object that must match the pattern.</param>
            /// <returns>
            /// Returns a match result that indicates whether the match has succeeded and
            /// the bindings of captured pattern variables with their associated subtrees.
            /// </returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // Type test first; any other node type fails without consulting the sub-matcher.
                if (compound is TdsNotifyParameter)
                {
                    IMatchResult resItem;
                    var termTyped = (TdsNotifyParameter)compound;
                    // Starting success with no bindings, extended below by the single property's
                    // result.
                    result = new MatchResult(true);
                    // Same presence rule as the four-property matchers: both present delegates,
                    // both absent succeeds, and a mixed pairing fails.
                    if (termTyped.LiteralParameter.HasValue && LiteralParameterPropMatcher.Specified)
                    {
                        resItem = LiteralParameterPropMatcher.Matcher.MatchAtom(termTyped.LiteralParameter.Value);
                    }
                    else if (!termTyped.LiteralParameter.HasValue && !LiteralParameterPropMatcher.Specified)
                    {
                        resItem = new MatchResult(true);
                    }
                    else
                    {
                        resItem = MatchResult.Fail;
                    }
                    // A failure is returned exactly as the sub-matcher produced it. A success is
                    // merged into the starting result.
                    if (!resItem.Success) return resItem;
                    result = result.Combine(resItem);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Calculates the possible matches of an object with the current pattern.
            /// </summary>
            /// <param name="compound">The object that must match the pattern.</param>
            /// <param name="currBs">The current common bindings, this next match result
            /// must extend if it succeeds.</param>
            /// <param name="ctxt">The match context.</param>
            /// <returns>
            /// Returns a sequence representing possible match results that indicates whether the match
            /// has succeeded and and the bindings of captured pattern variables with their associated subtrees.
            /// </returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Starts as the caller's bindings. With no property present and none expected,
                // these are yielded unchanged.
                IMatchResult currBsPlus = currBs;
                // Non-TdsNotifyParameter input gives an empty sequence.
                if (compound is TdsNotifyParameter)
                {
                    var termTyped = (TdsNotifyParameter)compound;
                    IEnumerable<IMatchResult> resItems;
                    if (termTyped.LiteralParameter.HasValue && LiteralParameterPropMatcher.Specified)
                    {
                        resItems = LiteralParameterPropMatcher.Matcher.MultiMatchAtom(termTyped.LiteralParameter.Value, currBsPlus, ctxt);
                    }
                    else if (!termTyped.LiteralParameter.HasValue && !LiteralParameterPropMatcher.Specified)
                    {
                        // Absent literal and unspecified matcher: the caller's bindings pass
                        // through as the only result.
                        resItems = MatchResult.SingleElementSequence(currBsPlus);
                    }
                    else
                    {
                        // Mixed presence gives no results at all.
                        yield break;
                    }
                    // Each alternative from the literal parameter's matcher is yielded directly as
                    // a complete result, since there is no further property to extend it.
                    foreach (var resItemW in resItems)
                    {
                        currBsPlus = resItemW;
                        yield return currBsPlus;
                    }
                }
            }
            /// <summary>
            /// Generates the matching pattern representation of the current object.
            /// </summary>
            /// <param name="builder">The builder for the pattern representation.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Produces (TdsNotifyParameter _: ((@`_.LiteralParameter` :L))), where L is
                // supplied by the sub-matcher.
                builder.Append("(");
                builder.Append("TdsNotifyParameter _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LiteralParameter` :");
                LiteralParameterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// TdsNullMatcher class
        /// </summary>
        public class TdsNullMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matchers for Point, Set, As and Argument. All four are applied as atoms, unlike
            /// TdsNotifyMatcher and TdsOmitMatcher, whose last property is a nested node.
            /// </summary>
            private OptionMatcher PointPropMatcher = null;
            private OptionMatcher SetPropMatcher = null;
            private OptionMatcher AsPropMatcher = null;
            private OptionMatcher ArgumentPropMatcher = null;
            /// <summary>
            /// Initializes a new instance of the <see cref="TdsNullMatcher"/> class.
            /// </summary>
            public TdsNullMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher AsPropMatcher, OptionMatcher ArgumentPropMatcher)
            {
                // Stored as given. All four must be non-null, because each is dereferenced in
                // every method of this class.
                this.PointPropMatcher = PointPropMatcher;
                this.SetPropMatcher = SetPropMatcher;
                this.AsPropMatcher = AsPropMatcher;
                this.ArgumentPropMatcher = ArgumentPropMatcher;
            }
            /// <summary>
            /// Calculates the match of a given object with the current pattern.
            /// </summary>
            /// <param name="compound">The object that must match the pattern.</param>
            /// <returns>
            /// Returns a match result that indicates whether the match has succeeded and
            /// the bindings of captured pattern variables with their associated subtrees.
            /// </returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // Only TdsNull nodes are examined further; everything else fails immediately.
                if (compound is TdsNull)
                {
                    IMatchResult resItem;
                    var termTyped = (TdsNull)compound;
                    // Begins as an empty success into which the four property results are combined
                    // in order.
                    result = new MatchResult(true);
                    // Point is tested first. The order Point, Set, As, Argument decides which
                    // failure is returned when several properties would fail.
                    if (termTyped.Point.HasValue && PointPropMatcher.Specified)
                    {
                        resItem = PointPropMatcher.Matcher.MatchAtom(termTyped.Point.Value);
                    }
                    else if (!termTyped.Point.HasValue && !PointPropMatcher.Specified)
                    {
                        resItem = new MatchResult(true);
                    }
                    else
                    {
                        resItem = MatchResult.Fail;
                    }
                    // Stops at the first failing property and returns that failure rather than the
                    // combined result.
                    if (!resItem.Success) return resItem;
                    result = result.Combine(resItem);
                    if (termTyped.Set.HasValue && SetPropMatcher.Specified)
                    {
                        resItem = SetPropMatcher.Matcher.MatchAtom(termTyped.Set.Value);
                    }
                    else if (!termTyped.Set.HasValue && !SetPropMatcher.Specified)
                    {
                        resItem = new MatchResult(true);
                    }
                    else
                    {
                        resItem = MatchResult.Fail;
                    }
                    if (!resItem.Success) return resItem;
                    result = result.Combine(resItem);
                    // As follows the same rule. A node with an As value against an unspecified As
                    // matcher fails here even if Point and Set matched.
                    if (termTyped.As.HasValue && AsPropMatcher.Specified)
                    {
                        resItem = AsPropMatcher.Matcher.MatchAtom(termTyped.As.Value);
                    }
                    else if (!termTyped.As.HasValue && !AsPropMatcher.Specified)
                    {
                        resItem = new MatchResult(true);
                    }
                    else
                    {
                        resItem = MatchResult.Fail;
                    }
                    if (!resItem.Success) return resItem;
                    result = result.Combine(resItem);
                    // Argument is matched as an atom, the last of the four properties.
                    if (termTyped.Argument.HasValue && ArgumentPropMatcher.Specified)
                    {
                        resItem = ArgumentPropMatcher.Matcher.MatchAtom(termTyped.Argument.Value);
                    }
                    else if (!termTyped.Argument.HasValue && !ArgumentPropMatcher.Specified)
                    {
                        resItem = new MatchResult(true);
                    }
                    else
                    {
                        resItem = MatchResult.Fail;
                    }
                    if (!resItem.Success) return resItem;
                    // Reached only when all four properties passed, so result now carries every
                    // captured binding.
                    result = result.Combine(resItem);
                }
                else
                {
                    // Non-TdsNull input gives the shared failure result.
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Calculates the possible matches of an object with the current pattern.
            /// </summary>
            /// <param name="compound">The object that must match the pattern.</param>
            /// <param name="currBs">The current common bindings, this next match result
            /// must extend if it succeeds.</param>
            /// <param name="ctxt">The match context.</param>
            /// <returns>
            /// Returns a sequence representing possible match results that indicates whether the match
            /// has succeeded and and the bindings of captured pattern variables with their associated subtrees.
            /// </returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Grows as each loop level takes one alternative, and is yielded from the
                // innermost level.
                IMatchResult currBsPlus = currBs;
                // A node of another type ends the iterator with no results.
                if (compound is TdsNull)
                {
                    var termTyped = (TdsNull)compound;
                    IEnumerable<IMatchResult> resItems;
                    if (termTyped.Point.HasValue && PointPropMatcher.Specified)
                    {
                        resItems = PointPropMatcher.Matcher.MultiMatchAtom(termTyped.Point.Value, currBsPlus, ctxt);
                    }
                    else if (!termTyped.Point.HasValue && !PointPropMatcher.Specified)
                    {
                        // Neither value nor pattern for Point: the caller's bindings continue
                        // unchanged into the Set level.
                        resItems = MatchResult.SingleElementSequence(currBsPlus);
                    }
                    else
                    {
                        yield break;
                    }
                    // Outer level: one iteration per Point alternative. Each inner level is
                    // rebuilt from the bindings chosen at the level above.
                    foreach (var resItemW in resItems)
                    {
                        currBsPlus = resItemW;
                        if (termTyped.Set.HasValue && SetPropMatcher.Specified)
                        {
                            resItems = SetPropMatcher.Matcher.MultiMatchAtom(termTyped.Set.Value, currBsPlus, ctxt);
                        }
                        else if (!termTyped.Set.HasValue && !SetPropMatcher.Specified)
                        {
                            resItems = MatchResult.SingleElementSequence(currBsPlus);
                        }
                        else
                        {
                            // Leaving this loop ends the iterator, because nothing follows it in
                            // the method.
                            break;
                        }
                        foreach (var resItemX in resItems)
                        {
                            currBsPlus = resItemX;
                            if (termTyped.As.HasValue && AsPropMatcher.Specified)
                            {
                                resItems = AsPropMatcher.Matcher.MultiMatchAtom(termTyped.As.Value, currBsPlus, ctxt);
                            }
                            else if (!termTyped.As.HasValue && !AsPropMatcher.Specified)
                            {
                                resItems = MatchResult.SingleElementSequence(currBsPlus);
                            }
                            else
                            {
                                // A presence mismatch on As ends the sequence. It depends only on
                                // the node and the pattern, not on the bindings.
                                yield break;
                            }
                            foreach (var resItemY in resItems)
                            {
                                currBsPlus = resItemY;
                                if (termTyped.Argument.HasValue && ArgumentPropMatcher.Specified)
                                {
                                    // Argument uses the atom multi-match, so every level of this
                                    // iterator works on atoms.
                                    resItems = ArgumentPropMatcher.Matcher.MultiMatchAtom(termTyped.Argument.Value, currBsPlus, ctxt);
                                }
                                else if (!termTyped.Argument.HasValue && !ArgumentPropMatcher.Specified)
                                {
                                    resItems = MatchResult.SingleElementSequence(currBsPlus);
                                }
                                else
                                {
                                    // A presence mismatch on Argument ends the sequence before any
                                    // result is produced.
                                    yield break;
                                }
                                foreach (var resItemZ in resItems)
                                {
                                    currBsPlus = resItemZ;
                                    // One result per complete combination of Point, Set, As and
                                    // Argument alternatives, handed out lazily.
                                    yield return currBsPlus;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Generates the matching pattern representation of the current object.
            /// </summary>
            /// <param name="builder">The builder for the pattern representation.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Produces (TdsNull _: ((@`_.Point` :P)&(@`_.Set` :S)&(@`_.As` :A)&(@`_.Argument`
                // :G))), with each sub-matcher filling in its clause.
                builder.Append("(");
                builder.Append("TdsNull _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Set` :");
                SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.As` :");
                AsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Argument` :");
                ArgumentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// TdsOmitMatcher class
        /// </summary>
        public class TdsOmitMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matchers for Point, Set, OnOrOff and Parameters. The first three are atoms.
            /// </summary>
            private OptionMatcher PointPropMatcher = null;
            private OptionMatcher SetPropMatcher = null;
            private OptionMatcher OnOrOffPropMatcher = null;
            /// <summary>
            /// Parameters is matched through the compound entry points, so its sub-matcher receives
            /// the nested node itself.
            /// </summary>
            private OptionMatcher ParametersPropMatcher = null;
            /// <summary>
            /// Initializes a new instance of the <see cref="TdsOmitMatcher"/> class.
            /// </summary>
            public TdsOmitMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher OnOrOffPropMatcher, OptionMatcher ParametersPropMatcher)
            {
                // Stored as given. Each must be non-null, since the matching and pattern methods
                // use them without checks.
                this.PointPropMatcher = PointPropMatcher;
                this.SetPropMatcher = SetPropMatcher;
                this.OnOrOffPropMatcher = OnOrOffPropMatcher;
                this.ParametersPropMatcher = ParametersPropMatcher;
            }
            /// <summary>
            /// Calculates the match of a given object with the current pattern.
            /// </summary>
            /// <param name="compound">The object that must match the pattern.</param>
            /// <returns>
            /// Returns a match result that indicates whether the match has succeeded and
            /// the bindings of captured pattern variables with their associated subtrees.
            /// </returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // Type test; any node other than TdsOmit fails.
                if (compound is TdsOmit)
                {
                    IMatchResult resItem;
                    var termTyped = (TdsOmit)compound;
                    result = new MatchResult(true);
                    // Same four-way presence rule as the other matchers, applied first to Point.
                    if (termTyped.Point.HasValue && PointPropMatcher.Specified)
                    {
                        resItem = PointPropMatcher.Matcher.MatchAtom(termTyped.Point.Value);
                    }
                    else if (!termTyped.Point.HasValue && !PointPropMatcher.Specified)
                    {
                        resItem = new MatchResult(true);
                    }
                    else
                    {
                        resItem = MatchResult.Fail;
                    }
                    // Stops at the first failing property and returns that property's own failure.
                    if (!resItem.Success) return resItem;
                    result = result.Combine(resItem);
                    if (termTyped.Set.HasValue && SetPropMatcher.Specified)
                    {
                        resItem = SetPropMatcher.Matcher.MatchAtom(termTyped.Set.Value);
                    }
                    else if (!termTyped.Set.HasValue && !SetPropMatcher.Specified)
                    {
                        resItem = new MatchResult(true);
                    }
                    else
                    {
                        resItem = MatchResult.Fail;
                    }
                    if (!resItem.Success) return resItem;
                    result = result.Combine(resItem);
                    // OnOrOff is checked after Set, as an atom, under the same presence rule.
                    if (termTyped.OnOrOff.HasValue && OnOrOffPropMatcher.Specified)
                    {
                        resItem = OnOrOffPropMatcher.Matcher.MatchAtom(termTyped.OnOrOff.Value);
                    }
                    else if (!termTyped.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified)
                    {
                        resItem = new MatchResult(true);
                    }
                    else
                    {
                        resItem = MatchResult.Fail;
                    }
                    if (!resItem.Success) return resItem;
                    result = result.Combine(resItem);
                    if (termTyped.Parameters.HasValue && ParametersPropMatcher.Specified)
                    {
                        // Parameters is a nested node, so MatchCompound is used instead of
                        // MatchAtom.
                        resItem = ParametersPropMatcher.Matcher.MatchCompound(termTyped.Parameters.Value);
                    }
                    else if (!termTyped.Parameters.HasValue && !ParametersPropMatcher.Specified)
                    {
                        resItem = new MatchResult(true);
                    }
                    else
                    {
                        resItem = MatchResult.Fail;
                    }
                    if (!resItem.Success) return resItem;
                    // Final merge; result now holds the bindings from all four properties.
                    result = result.Combine(resItem);
                }
                else
                {
                    // Non-TdsOmit input gives the shared failure result.
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Calculates the possible matches of an object with the current pattern.
            /// </summary>
            /// <param name="compound">The object that must match the pattern.</param>
            /// <param name="currBs">The current common bindings, this next match result
            /// must extend if it succeeds.</param>
            /// <param name="ctxt">The match context.</param>
            /// <returns>
            /// Returns a sequence representing possible match results that indicates whether the match
            /// has succeeded and and the bindings of captured pattern variables with their associated subtrees.
            /// </returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Starts as the caller's bindings and is replaced by each alternative as the loops
                // descend.
                IMatchResult currBsPlus = currBs;
                // Any other node type yields an empty sequence.
                if (compound is TdsOmit)
                {
                    var termTyped = (TdsOmit)compound;
                    IEnumerable<IMatchResult> resItems;
                    if (termTyped.Point.HasValue && PointPropMatcher.Specified)
                    {
                        resItems = PointPropMatcher.Matcher.MultiMatchAtom(termTyped.Point.Value, currBsPlus, ctxt);
                    }
                    else if (!termTyped.Point.HasValue && !PointPropMatcher.Specified)
                    {
                        resItems = MatchResult.SingleElementSequence(currBsPlus);
                    }
                    else
                    {
                        // Point presence mismatch: no result can exist, so the sequence ends.
                        yield break;
                    }
                    // Each Point alternative seeds the Set level. The loops below reuse resItems
                    // for their own sequences without affecting this enumeration.
                    foreach (var resItemW in resItems)
                    {
                        currBsPlus = resItemW;
                        if (termTyped.Set.HasValue && SetPropMatcher.Specified)
                        {
                            resItems = SetPropMatcher.Matcher.MultiMatchAtom(termTyped.Set.Value, currBsPlus, ctxt);
                        }
                        else if (!termTyped.Set.HasValue && !SetPropMatcher.Specified)
                        {
                            resItems = MatchResult.SingleElementSequence(currBsPlus);
                        }
                        else
                        {
                            // Exits the Point loop. With no statement after it, the iterator ends
                            // empty.
                            break;
                        }
                        foreach (var resItemX in resItems)
                        {
                            currBsPlus = resItemX;
                            if (termTyped.OnOrOff.HasValue && OnOrOffPropMatcher.Specified)
                            {
                                resItems = OnOrOffPropMatcher.Matcher.MultiMatchAtom(termTyped.OnOrOff.Value, currBsPlus, ctxt);
                            }
                            else if (!termTyped.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified)
                            {
                                resItems = MatchResult.SingleElementSequence(currBsPlus);
                            }
                            else
                            {
                                // A presence mismatch on OnOrOff ends the sequence.
                                yield break;
                            }
                            foreach (var resItemY in resItems)
                            {
                                currBsPlus = resItemY;
                                if (termTyped.Parameters.HasValue && ParametersPropMatcher.Specified)
                                {
                                    // Compound multi-match on the nested Parameters node,
                                    // extending the bindings from Point, Set and OnOrOff.
                                    resItems = ParametersPropMatcher.Matcher.MultiMatchCompound(termTyped.Parameters.Value, currBsPlus, ctxt);
                                }
                                else if (!termTyped.Parameters.HasValue && !ParametersPropMatcher.Specified)
                                {
                                    resItems = MatchResult.SingleElementSequence(currBsPlus);
                                }
                                else
                                {
                                    // Parameters present without a pattern, or expected but
                                    // absent, ends the sequence.
                                    yield break;
                                }
                                foreach (var resItemZ in resItems)
                                {
                                    currBsPlus = resItemZ;
                                    // Yields each fully extended set of bindings on demand.
                                    yield return currBsPlus;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Generates the matching pattern representation of the current object.
            /// </summary>
            /// <param name="builder">The builder for the pattern representation.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Produces (TdsOmit _: ((@`_.Point` :P)&(@`_.Set` :S)&(@`_.OnOrOff`
                // :O)&(@`_.Parameters` :R))), with each sub-matcher writing its own clause.
                builder.Append("(");
                builder.Append("TdsOmit _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Set` :");
                SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OnOrOff` :");
                OnOrOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Parameters` :");
                ParametersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// TdsOmitParametersMatcher class
        /// </summary>
        public class TdsOmitParametersMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A choice matcher rather than an option matcher. The Parameters property is always
            /// read and holds one of two kinds of value. The matcher's Kind fixes which kind the
            /// pattern accepts.
            /// </summary>
            private ChoiceMatcher ParametersPropMatcher = null;
            /// <summary>
            /// Initializes a new instance of the <see cref="TdsOmitParametersMatcher"/> class.
            /// </summary>
            public TdsOmitParametersMatcher(ChoiceMatcher ParametersPropMatcher)
            {
                // Stored as given. It must not be null, because its Kind and Matcher are read in
                // both matching methods.
                this.ParametersPropMatcher = ParametersPropMatcher;
            }
            /// <summary>
            /// Calculates the match of a given object with the current pattern.
            /// </summary>
            /// <param name="compound">The object that must match the pattern.</param>
            /// <returns>
            /// Returns a match result that indicates whether the match has succeeded and
            /// the bindings of captured pattern variables with their associated subtrees.
            /// </returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // Only TdsOmitParameters nodes reach the kind check; everything else fails.
                if (compound is TdsOmitParameters)
                {
                    IMatchResult resItem;
                    var termTyped = (TdsOmitParameters)compound;
                    result = new MatchResult(true);
                    // The node's Kind must equal the matcher's Kind before any value is looked at.
                    // For example, a node of Kind 2 against a matcher of Kind 1 fails without
                    // calling the sub-matcher.
                    if (termTyped.Parameters.Kind == ParametersPropMatcher.Kind)
                    {
                        // Kind 1 carries an atom in Value1, matched with MatchAtom.
                        if (termTyped.Parameters.Kind == 1)
                        {
                            resItem = ParametersPropMatcher.Matcher.MatchAtom(termTyped.Parameters.Value1);
                        }
                        else if (termTyped.Parameters.Kind == 2)
                        {
                            // Kind 2 carries a nested node in Value2, matched structurally with
                            // MatchCompound.
                            resItem = ParametersPropMatcher.Matcher.MatchCompound(termTyped.Parameters.Value2);
                        }
                        else
                        {
                            // Any other kind fails, even when node and matcher agree on it.
                            resItem = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        resItem = MatchResult.Fail;
                    }
                    // Returns the failure as is; otherwise the single property's bindings are
                    // merged into the starting success.
                    if (!resItem.Success) return resItem;
                    result = result.Combine(resItem);
                }
                else
                {
                    // A node of another type fails outright.
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Calculates the possible matches of an object with the current pattern.
            /// </summary>
            /// <param name="compound">The object that must match the pattern.</param>
            /// <param name="currBs">The current common bindings, this next match result
            /// must extend if it succeeds.</param>
            /// <param name="ctxt">The match context.</param>
            /// <returns>
            /// Returns a sequence representing possible match results that indicates whether the match
            /// has succeeded and and the bindings of captured pattern variables with their associated subtrees.
            /// </returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // The caller's bindings, replaced by each alternative before it is yielded.
                IMatchResult currBsPlus = currBs;
                if (compound is TdsOmitParameters)
                {
                    var termTyped = (TdsOmitParameters)compound;
                    // A kind mismatch, like a wrong node type, ends the iterator with no results.
                    if (termTyped.Parameters.Kind == ParametersPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> resItems;
                        if (termTyped.Parameters.Kind == 1)
                        {
                            // Kind 1: the alternatives come from matching the atom in Value1
                            // against the current bindings.
                            resItems = ParametersPropMatcher.Matcher.MultiMatchAtom(termTyped.Parameters.Value1, currBsPlus, ctxt);
                        }
                        else if (termTyped.Parameters.Kind == 2)
                        {
                            // Kind 2: the alternatives come from matching the nested node in
                            // Value2.
                            resItems = ParametersPropMatcher.Matcher.MultiMatchCompound(termTyped.Parameters.Value2, currBsPlus, ctxt);
                        }
                        else
                        {
                            // Agreed kinds other than 1 or 2 also give an empty sequence.
                            yield break;
                        }
                        // Each alternative is complete as it stands, because Parameters is the
                        // only property checked.
                        foreach (var resItemW in resItems)
                        {
                            currBsPlus = resItemW;
                            yield return currBsPlus;
                        }
                    }
                }
            }
            /// <summary>
            /// Generates the matching pattern representation of the current object.
            /// </summary>
            /// <param name="builder">The builder for the pattern representation.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Produces (TdsOmitParameters _: ((@`_.Parameters` :C))), where C is the choice
                // matcher's own text.
                builder.Append("(");
                builder.Append("TdsOmitParameters _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Parameters` :");
                ParametersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// TdsOnParametersMatcher class
        /// </summary>
        public partial class TdsOnParametersMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Choice matcher for the Parameters property of this node type. It holds the expected
            /// kind and the matcher for that kind's value.
            /// </summary>
            private ChoiceMatcher ParametersPropMatcher = null;
            /// <summary>
            /// Initializes a new instance of the <see cref="TdsOnParametersMatcher"/> class.
            /// </summary>
            public TdsOnParametersMatcher(ChoiceMatcher ParametersPropMatcher)
            {
                // Stored as given for use by the matching members of this class.
                this.ParametersPropMatcher = ParametersPropMatcher;
            }
        }
    }
}
