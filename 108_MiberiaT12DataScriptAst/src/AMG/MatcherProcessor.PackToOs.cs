/*
 * Matches syntax-tree nodes for page packing, page breaks, page length and output settings against
 * patterns. Each node type has a matcher that tests a compound's runtime type and then checks each
 * of its properties with a per-property sub-matcher, in a fixed order. Match gives a single result
 * and stops at the first property that fails. MultiMatchCompound threads the running result
 * through each property in turn and yields every combination of bindings. GenerateMatchinePattern
 * writes the same property order back out as pattern text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;


namespace Miberia.T12Data.Script.Ast.AMG{
public abstract partial class MatcherProcessor : BaseMatcherProcessor {
    /// <summary>
    /// Matches a TdsPack by checking Point, Set, PackFactor and ReqBufLenConfiguration in that
    /// order, each through its own optional sub-matcher.
    /// </summary>
    public class TdsPackMatcher : BaseTypeMatcher {
        /// <summary>
        /// Each OptionMatcher says whether its property is Specified and, if so, supplies the
        /// Matcher for the property's value. The constructor sets these fields and nothing changes
        /// them later.
        /// </summary>
        private OptionMatcher PointPropMatcher;
        private OptionMatcher SetPropMatcher;
        private OptionMatcher PackFactorPropMatcher;
        private OptionMatcher ReqBufLenConfigurationPropMatcher;
        /// <summary>
        /// Stores the four sub-matchers without checks. A null one causes a NullReferenceException
        /// when Match, MultiMatchCompound or GenerateMatchinePattern reads it, not here.
        /// </summary>
        public TdsPackMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher PackFactorPropMatcher, OptionMatcher ReqBufLenConfigurationPropMatcher){
            this.PointPropMatcher = PointPropMatcher;
            this.SetPropMatcher = SetPropMatcher;
            this.PackFactorPropMatcher = PackFactorPropMatcher;
            this.ReqBufLenConfigurationPropMatcher = ReqBufLenConfigurationPropMatcher;
        }
        /// <summary>
        /// Returns one result. It starts from a success and folds in each property's result with
        /// Combine. The first failing property ends the method.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            IMatchResult bs;
            // A compound of any other runtime type skips every property check and returns
            // MatchResult.Fail.
            if (compound is TdsPack) {
                IMatchResult currBs;
                var c = (TdsPack)compound;
                bs = new MatchResult(true);
                // The presence rule for every optional property works like this. If the node has a
                // Point and the pattern specifies one, the sub-matcher decides. If neither has
                // one, the step succeeds with nothing to add. If only one side has a value, the
                // step fails. For example, a node with Point set checked against a pattern that
                // leaves Point unspecified fails here.
                if (c.Point.HasValue && PointPropMatcher.Specified)
                    currBs = PointPropMatcher.Matcher.MatchAtom(c.Point.Value);
                else if (!c.Point.HasValue && !PointPropMatcher.Specified)
                    currBs = new MatchResult(true);
                else
                    currBs = MatchResult.Fail;
                // On failure the method returns the property's own failing result, not the
                // accumulated bs, so nothing gathered from earlier properties is returned.
                if (!currBs.Success)
                    return currBs;
                bs = bs.Combine(currBs);
                if (c.Set.HasValue && SetPropMatcher.Specified)
                    currBs = SetPropMatcher.Matcher.MatchAtom(c.Set.Value);
                else if (!c.Set.HasValue && !SetPropMatcher.Specified)
                    currBs = new MatchResult(true);
                else
                    currBs = MatchResult.Fail;
                if (!currBs.Success)
                    return currBs;
                bs = bs.Combine(currBs);
                if (c.PackFactor.HasValue && PackFactorPropMatcher.Specified)
                    currBs = PackFactorPropMatcher.Matcher.MatchAtom(c.PackFactor.Value);
                else if (!c.PackFactor.HasValue && !PackFactorPropMatcher.Specified)
                    currBs = new MatchResult(true);
                else
                    currBs = MatchResult.Fail;
                if (!currBs.Success)
                    return currBs;
                bs = bs.Combine(currBs);
                // ReqBufLenConfiguration holds a nested node rather than an atom, so it goes
                // through MatchCompound instead of MatchAtom.
                if (c.ReqBufLenConfiguration.HasValue && ReqBufLenConfigurationPropMatcher.Specified)
                    currBs = ReqBufLenConfigurationPropMatcher.Matcher.MatchCompound(c.ReqBufLenConfiguration.Value);
                else if (!c.ReqBufLenConfiguration.HasValue && !ReqBufLenConfigurationPropMatcher.Specified)
                    currBs = new MatchResult(true);
                else
                    currBs = MatchResult.Fail;
                if (!currBs.Success)
                    return currBs;
                bs = bs.Combine(currBs);
             } else
                bs = MatchResult.Fail;
            return bs;
        }
        /// <summary>
        /// Lazy, depth-first search over all ways the properties can match. Each result yielded by
        /// one property's sub-matcher becomes the starting result for the next property, so the
        /// bindings build up along each path. Nothing runs until the caller enumerates.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var currBs0 = currBs;
            // Unlike Match, a compound of the wrong type produces an empty sequence rather than a
            // Fail result.
            if (compound is TdsPack) {
                var c = (TdsPack)compound;
                IEnumerable<IMatchResult> e0;
                // This is the same presence rule as in Match. When both sides lack Point, the
                // incoming result passes through unchanged as a one-element sequence. A mismatch
                // ends the sequence with no results.
                if (c.Point.HasValue && PointPropMatcher.Specified)
                    e0 = PointPropMatcher.Matcher.MultiMatchAtom(c.Point.Value, currBs0, ctxt);
                else if (!c.Point.HasValue && !PointPropMatcher.Specified)
                    e0 = MatchResult.SingleElementSequence(currBs0);
                else
                    yield break;
                foreach (var currBs01 in e0) {
                    var currBs1 = currBs01;
                    IEnumerable<IMatchResult> e1;
                    // On a Set mismatch, break leaves the loop over Point's results. Nothing
                    // follows that loop, so the sequence ends with nothing yielded, just as yield
                    // break would end it.
                    if (c.Set.HasValue && SetPropMatcher.Specified)
                        e1 = SetPropMatcher.Matcher.MultiMatchAtom(c.Set.Value, currBs1, ctxt);
                    else if (!c.Set.HasValue && !SetPropMatcher.Specified)
                        e1 = MatchResult.SingleElementSequence(currBs1);
                    else
                        break;
                    foreach (var currBs11 in e1) {
                        var currBs2 = currBs11;
                        IEnumerable<IMatchResult> e2;
                        if (c.PackFactor.HasValue && PackFactorPropMatcher.Specified)
                            e2 = PackFactorPropMatcher.Matcher.MultiMatchAtom(c.PackFactor.Value, currBs2, ctxt);
                        else if (!c.PackFactor.HasValue && !PackFactorPropMatcher.Specified)
                            e2 = MatchResult.SingleElementSequence(currBs2);
                        else
                            yield break;
                        foreach (var currBs21 in e2) {
                            var currBs3 = currBs21;
                            IEnumerable<IMatchResult> e3;
                            // The nested ReqBufLenConfiguration node is searched with
                            // MultiMatchCompound, and it receives the result built from the three
                            // earlier properties.
                            if (c.ReqBufLenConfiguration.HasValue && ReqBufLenConfigurationPropMatcher.Specified)
                                e3 = ReqBufLenConfigurationPropMatcher.Matcher.MultiMatchCompound(c.ReqBufLenConfiguration.Value, currBs3, ctxt);
                            else if (!c.ReqBufLenConfiguration.HasValue && !ReqBufLenConfigurationPropMatcher.Specified)
                                e3 = MatchResult.SingleElementSequence(currBs3);
                            else
                                yield break;
                            // The number of results is the product of the branch counts along each
                            // path. For example, say Point yields 2 results, Set yields 3 for
                            // each, and the last two properties pass through with one each. Then
                            // the caller sees 2 × 3 = 6 results, in the order Point first, Set
                            // second.
                            foreach (var currBs31 in e3)
                                yield return currBs31;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes "(TdsPack _: (" and then one parenthesised clause per property, joined by
        /// "&amp;", then two closing parentheses. With sub-patterns A, B, C and D this gives
        /// "(TdsPack _: ((@`_.Point` :A)&amp;(@`_.Set` :B)&amp;(@`_.PackFactor`
        /// :C)&amp;(@`_.ReqBufLenConfiguration` :D)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("TdsPack _");
            builder.Append(": (");
            builder.Append("(");
            // Each clause names the property path on the bound node "_" between backticks,
            // followed by the sub-matcher's own pattern. The clause order is the same as the order
            // Match checks properties in.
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
            builder.Append("@`_.PackFactor` :");
            PackFactorPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ReqBufLenConfiguration` :");
            ReqBufLenConfigurationPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }}
    /// <summary>
    /// Matches a TdsPageBreak in the same way, checking Point, Set, OnOrOff and then the nested
    /// Parameters node.
    /// </summary>
    public class TdsPageBreakMatcher : BaseTypeMatcher {
        private OptionMatcher PointPropMatcher;
        private OptionMatcher SetPropMatcher;
        private OptionMatcher OnOrOffPropMatcher;
        private OptionMatcher ParametersPropMatcher;
        /// <summary>
        /// Stores the four sub-matchers unchecked. Matching reads every one of them.
        /// </summary>
        public TdsPageBreakMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher OnOrOffPropMatcher, OptionMatcher ParametersPropMatcher){
            this.PointPropMatcher = PointPropMatcher;
            this.SetPropMatcher = SetPropMatcher;
            this.OnOrOffPropMatcher = OnOrOffPropMatcher;
            this.ParametersPropMatcher = ParametersPropMatcher;
        }
        /// <summary>
        /// Returns one result folded by Combine, or the first failing property's result.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            IMatchResult bs;
            // Any other runtime type gets MatchResult.Fail without touching the sub-matchers.
            if (compound is TdsPageBreak) {
                IMatchResult currBs;
                var c = (TdsPageBreak)compound;
                bs = new MatchResult(true);
                if (c.Point.HasValue && PointPropMatcher.Specified)
                    currBs = PointPropMatcher.Matcher.MatchAtom(c.Point.Value);
                else if (!c.Point.HasValue && !PointPropMatcher.Specified)
                    currBs = new MatchResult(true);
                else
                    currBs = MatchResult.Fail;
                if (!currBs.Success)
                    return currBs;
                bs = bs.Combine(currBs);
                if (c.Set.HasValue && SetPropMatcher.Specified)
                    currBs = SetPropMatcher.Matcher.MatchAtom(c.Set.Value);
                else if (!c.Set.HasValue && !SetPropMatcher.Specified)
                    currBs = new MatchResult(true);
                else
                    currBs = MatchResult.Fail;
                if (!currBs.Success)
                    return currBs;
                bs = bs.Combine(currBs);
                // OnOrOff is an atom and follows the same rule. Both present means the sub-matcher
                // decides, both absent means success, and one-sided presence means failure.
                if (c.OnOrOff.HasValue && OnOrOffPropMatcher.Specified)
                    currBs = OnOrOffPropMatcher.Matcher.MatchAtom(c.OnOrOff.Value);
                else if (!c.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified)
                    currBs = new MatchResult(true);
                else
                    currBs = MatchResult.Fail;
                if (!currBs.Success)
                    return currBs;
                bs = bs.Combine(currBs);
                // Parameters is a nested node, so MatchCompound checks it. The Parameters
                // sub-matcher may itself be a TdsPageBreakParametersMatcher.
                if (c.Parameters.HasValue && ParametersPropMatcher.Specified)
                    currBs = ParametersPropMatcher.Matcher.MatchCompound(c.Parameters.Value);
                else if (!c.Parameters.HasValue && !ParametersPropMatcher.Specified)
                    currBs = new MatchResult(true);
                else
                    currBs = MatchResult.Fail;
                if (!currBs.Success)
                    return currBs;
                bs = bs.Combine(currBs);
             } else
                bs = MatchResult.Fail;
            return bs;
        }
        /// <summary>
        /// Enumerates every combination of bindings across the four properties. Each stage takes
        /// the result from the stage before as its starting result.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var currBs0 = currBs;
            if (compound is TdsPageBreak) {
                var c = (TdsPageBreak)compound;
                IEnumerable<IMatchResult> e0;
                if (c.Point.HasValue && PointPropMatcher.Specified)
                    e0 = PointPropMatcher.Matcher.MultiMatchAtom(c.Point.Value, currBs0, ctxt);
                else if (!c.Point.HasValue && !PointPropMatcher.Specified)
                    e0 = MatchResult.SingleElementSequence(currBs0);
                else
                    yield break;
                foreach (var currBs01 in e0) {
                    var currBs1 = currBs01;
                    IEnumerable<IMatchResult> e1;
                    // A Set mismatch breaks out of the loop over Point's results, and the method
                    // then ends, so no results are produced.
                    if (c.Set.HasValue && SetPropMatcher.Specified)
                        e1 = SetPropMatcher.Matcher.MultiMatchAtom(c.Set.Value, currBs1, ctxt);
                    else if (!c.Set.HasValue && !SetPropMatcher.Specified)
                        e1 = MatchResult.SingleElementSequence(currBs1);
                    else
                        break;
                    foreach (var currBs11 in e1) {
                        var currBs2 = currBs11;
                        IEnumerable<IMatchResult> e2;
                        if (c.OnOrOff.HasValue && OnOrOffPropMatcher.Specified)
                            e2 = OnOrOffPropMatcher.Matcher.MultiMatchAtom(c.OnOrOff.Value, currBs2, ctxt);
                        else if (!c.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified)
                            e2 = MatchResult.SingleElementSequence(currBs2);
                        else
                            yield break;
                        foreach (var currBs21 in e2) {
                            var currBs3 = currBs21;
                            IEnumerable<IMatchResult> e3;
                            // The nested Parameters node receives the running result from the
                            // three atom properties before it.
                            if (c.Parameters.HasValue && ParametersPropMatcher.Specified)
                                e3 = ParametersPropMatcher.Matcher.MultiMatchCompound(c.Parameters.Value, currBs3, ctxt);
                            else if (!c.Parameters.HasValue && !ParametersPropMatcher.Specified)
                                e3 = MatchResult.SingleElementSequence(currBs3);
                            else
                                yield break;
                            // Passes each full match out as it is found. Stopping the enumeration
                            // early leaves the remaining combinations untried.
                            foreach (var currBs31 in e3)
                                yield return currBs31;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes the pattern text in the order Point, Set, OnOrOff, Parameters, with each clause
        /// in parentheses and clauses joined by "&amp;".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("TdsPageBreak _");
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
        }}
    /// <summary>
    /// Matches a TdsPageBreakParameters node. Its single Parameters property holds one of two kinds
    /// of value, and a ChoiceMatcher handles it.
    /// </summary>
    public class TdsPageBreakParametersMatcher : BaseTypeMatcher {
        private ChoiceMatcher ParametersPropMatcher;
        public TdsPageBreakParametersMatcher(ChoiceMatcher ParametersPropMatcher){
            // A ChoiceMatcher carries a Kind that the node's Kind must equal, plus the Matcher for
            // that kind.
            this.ParametersPropMatcher = ParametersPropMatcher;
        }
        public override IMatchResult Match(ICompound compound) {
            IMatchResult bs;
            if (compound is TdsPageBreakParameters) {
                IMatchResult currBs;
                var c = (TdsPageBreakParameters)compound;
                bs = new MatchResult(true);
                // The kinds must agree before any value is checked. Kind 1 holds an atom in
                // Value1, and Kind 2 holds a nested node in Value2. For example, a node of Kind 2
                // against a matcher of Kind 1 fails at once. Two sides that agree on any kind
                // other than 1 or 2 also fail.
                if (c.Parameters.Kind == ParametersPropMatcher.Kind)
                    if (c.Parameters.Kind == 1)
                        currBs = ParametersPropMatcher.Matcher.MatchAtom(c.Parameters.Value1);
                    else if (c.Parameters.Kind == 2)
                        currBs = ParametersPropMatcher.Matcher.MatchCompound(c.Parameters.Value2);
                    else
                        currBs= MatchResult.Fail;
                else
                    currBs = MatchResult.Fail;
                // This property is the only one, so a failure here returns straight away, and a
                // success is combined into the initial success.
                if (!currBs.Success)
                    return currBs;
                bs = bs.Combine(currBs);
             } else
                bs = MatchResult.Fail;
            return bs;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var currBs0 = currBs;
            if (compound is TdsPageBreakParameters) {
                var c = (TdsPageBreakParameters)compound;
                // When the kinds differ, or the type is wrong, the sequence is empty rather than
                // holding a failure.
                if (c.Parameters.Kind == ParametersPropMatcher.Kind) {
                    IEnumerable<IMatchResult> e0;
                    // Kind 1 searches Value1 as an atom, and Kind 2 searches Value2 as a compound.
                    // Both start from the incoming result.
                    if (c.Parameters.Kind == 1)
                        e0 = ParametersPropMatcher.Matcher.MultiMatchAtom(c.Parameters.Value1, currBs0, ctxt);
                    else if (c.Parameters.Kind == 2)
                        e0 = ParametersPropMatcher.Matcher.MultiMatchCompound(c.Parameters.Value2, currBs0, ctxt);
                    else
                        yield break;
                    foreach (var currBs01 in e0)
                        yield return currBs01;
                }
            }
        }
        /// <summary>
        /// Writes "(TdsPageBreakParameters _: ((@`_.Parameters` :" followed by the choice pattern
        /// and three closing parentheses.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("TdsPageBreakParameters _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Parameters` :");
            ParametersPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }}
    public partial class TdsPageLengthMatcher : BaseTypeMatcher {
        /// <summary>
        /// The three optional sub-matchers, for Point, Set and Value in checking order.
        /// </summary>
        private OptionMatcher PointPropMatcher;
        private OptionMatcher SetPropMatcher;
        private OptionMatcher ValuePropMatcher;
        /// <summary>
        /// Stores the sub-matchers unchecked. A null one throws when matching reads it.
        /// </summary>
        public TdsPageLengthMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher ValuePropMatcher){
            this.PointPropMatcher = PointPropMatcher;
            this.SetPropMatcher = SetPropMatcher;
            this.ValuePropMatcher = ValuePropMatcher;
        }
        /// <summary>
        /// Checks Point, Set and Value in order, using the present-on-both-sides or
        /// absent-on-both-sides rule. The first failure is returned, and otherwise the results are
        /// combined.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            IMatchResult bs;
            if (compound is TdsPageLength) {
                IMatchResult currBs;
                var c = (TdsPageLength)compound;
                bs = new MatchResult(true);
                if (c.Point.HasValue && PointPropMatcher.Specified)
                    currBs = PointPropMatcher.Matcher.MatchAtom(c.Point.Value);
                else if (!c.Point.HasValue && !PointPropMatcher.Specified)
                    currBs = new MatchResult(true);
                else
                    currBs = MatchResult.Fail;
                if (!currBs.Success)
                    return currBs;
                bs = bs.Combine(currBs);
                if (c.Set.HasValue && SetPropMatcher.Specified)
                    currBs = SetPropMatcher.Matcher.MatchAtom(c.Set.Value);
                else if (!c.Set.HasValue && !SetPropMatcher.Specified)
                    currBs = new MatchResult(true);
                else
                    currBs = MatchResult.Fail;
                if (!currBs.Success)
                    return currBs;
                bs = bs.Combine(currBs);
                // Value is an atom, so MatchAtom checks it.
                if (c.Value.HasValue && ValuePropMatcher.Specified)
                    currBs = ValuePropMatcher.Matcher.MatchAtom(c.Value.Value);
                else if (!c.Value.HasValue && !ValuePropMatcher.Specified)
                    currBs = new MatchResult(true);
                else
                    currBs = MatchResult.Fail;
                if (!currBs.Success)
                    return currBs;
                bs = bs.Combine(currBs);
             } else
                bs = MatchResult.Fail;
            return bs;
        }
        /// <summary>
        /// Yields every combination of Point, Set and Value bindings, threading the running result
        /// through each stage.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var currBs0 = currBs;
            if (compound is TdsPageLength) {
                var c = (TdsPageLength)compound;
                IEnumerable<IMatchResult> e0;
                if (c.Point.HasValue && PointPropMatcher.Specified)
                    e0 = PointPropMatcher.Matcher.MultiMatchAtom(c.Point.Value, currBs0, ctxt);
                else if (!c.Point.HasValue && !PointPropMatcher.Specified)
                    e0 = MatchResult.SingleElementSequence(currBs0);
                else
                    yield break;
                foreach (var currBs01 in e0) {
                    var currBs1 = currBs01;
                    IEnumerable<IMatchResult> e1;
                    // A Set mismatch breaks out of the outer loop, which ends the sequence with no
                    // results.
                    if (c.Set.HasValue && SetPropMatcher.Specified)
                        e1 = SetPropMatcher.Matcher.MultiMatchAtom(c.Set.Value, currBs1, ctxt);
                    else if (!c.Set.HasValue && !SetPropMatcher.Specified)
                        e1 = MatchResult.SingleElementSequence(currBs1);
                    else
                        break;
                    foreach (var currBs11 in e1) {
                        var currBs2 = currBs11;
                        IEnumerable<IMatchResult> e2;
                        if (c.Value.HasValue && ValuePropMatcher.Specified)
                            e2 = ValuePropMatcher.Matcher.MultiMatchAtom(c.Value.Value, currBs2, ctxt);
                        else if (!c.Value.HasValue && !ValuePropMatcher.Specified)
                            e2 = MatchResult.SingleElementSequence(currBs2);
                        else
                            yield break;
                        // Each full match is yielded as soon as Value has been checked.
                        foreach (var currBs21 in e2)
                            yield return currBs21;
                    }
                }
            }
        }}
    public partial class TdsOnParametersMatcher : BaseTypeMatcher {
        /// <summary>
        /// Matches a TdsOnParameters node through the Kind of its Parameters property. Unlike
        /// TdsPageBreakParametersMatcher, both kinds here hold nested nodes.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            IMatchResult bs;
            if (compound is TdsOnParameters) {
                IMatchResult currBs;
                var c = (TdsOnParameters)compound;
                bs = new MatchResult(true);
                // The node's Kind must equal the matcher's Kind. Kind 1 checks Value1 and Kind 2
                // checks Value2, and both use MatchCompound. Any other kind fails.
                if (c.Parameters.Kind == ParametersPropMatcher.Kind)
                    if (c.Parameters.Kind == 1)
                        currBs = ParametersPropMatcher.Matcher.MatchCompound(c.Parameters.Value1);
                    else if (c.Parameters.Kind == 2)
                        currBs = ParametersPropMatcher.Matcher.MatchCompound(c.Parameters.Value2);
                    else
                        currBs= MatchResult.Fail;
                else
                    currBs = MatchResult.Fail;
                if (!currBs.Success)
                    return currBs;
                bs = bs.Combine(currBs);
             } else
                bs = MatchResult.Fail;
            return bs;
        }
        /// <summary>
        /// Yields nothing for a wrong type or a Kind mismatch. Otherwise it yields every result of
        /// searching the chosen nested value.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var currBs0 = currBs;
            if (compound is TdsOnParameters) {
                var c = (TdsOnParameters)compound;
                if (c.Parameters.Kind == ParametersPropMatcher.Kind) {
                    IEnumerable<IMatchResult> e0;
                    // Both branches call MultiMatchCompound and pass the incoming result through
                    // unchanged.
                    if (c.Parameters.Kind == 1)
                        e0 = ParametersPropMatcher.Matcher.MultiMatchCompound(c.Parameters.Value1, currBs0, ctxt);
                    else if (c.Parameters.Kind == 2)
                        e0 = ParametersPropMatcher.Matcher.MultiMatchCompound(c.Parameters.Value2, currBs0, ctxt);
                    else
                        yield break;
                    foreach (var currBs01 in e0)
                        yield return currBs01;
                }
            }
        }
        /// <summary>
        /// Writes "(TdsOnParameters _: ((@`_.Parameters` :" followed by the choice pattern and
        /// three closing parentheses.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("TdsOnParameters _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Parameters` :");
            ParametersPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }}
    /// <summary>
    /// Matches a TdsOs node on its one optional Point property.
    /// </summary>
    public class TdsOsMatcher : BaseTypeMatcher {
        private OptionMatcher PointPropMatcher;
        public TdsOsMatcher(OptionMatcher PointPropMatcher){
            this.PointPropMatcher = PointPropMatcher;
        }
        /// <summary>
        /// If the type is right, the Point rule alone decides the result. For example, a node
        /// without Point matches only a pattern that leaves Point unspecified.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            IMatchResult bs;
            if (compound is TdsOs) {
                IMatchResult currBs;
                var c = (TdsOs)compound;
                bs = new MatchResult(true);
                if (c.Point.HasValue && PointPropMatcher.Specified)
                    currBs = PointPropMatcher.Matcher.MatchAtom(c.Point.Value);
                else if (!c.Point.HasValue && !PointPropMatcher.Specified)
                    currBs = new MatchResult(true);
                else
                    currBs = MatchResult.Fail;
                if (!currBs.Success)
                    return currBs;
                bs = bs.Combine(currBs);
             } else
                bs = MatchResult.Fail;
            return bs;
        }
        /// <summary>
        /// A wrong type yields nothing. If Point is absent on both sides, the incoming result is
        /// yielded once. Otherwise every Point binding is yielded.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var currBs0 = currBs;
            if (compound is TdsOs) {
                var c = (TdsOs)compound;
                IEnumerable<IMatchResult> e0;
                if (c.Point.HasValue && PointPropMatcher.Specified)
                    e0 = PointPropMatcher.Matcher.MultiMatchAtom(c.Point.Value, currBs0, ctxt);
                else if (!c.Point.HasValue && !PointPropMatcher.Specified)
                    e0 = MatchResult.SingleElementSequence(currBs0);
                else
                    yield break;
                foreach (var currBs01 in e0)
                    yield return currBs01;
            }
        }
        /// <summary>
        /// Writes "(TdsOs _: ((@`_.Point` :" followed by the Point sub-pattern and three closing
        /// parentheses.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("TdsOs _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Point` :");
            PointPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }}
}
}
