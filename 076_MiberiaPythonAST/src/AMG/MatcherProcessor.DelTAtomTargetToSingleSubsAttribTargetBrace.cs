/*
 * Each nested class matches one kind of Python syntax node used in delete targets, star-target
 * lists and primary targets with slices or dotted names, and forwards each of that node's
 * properties to matchers passed in when the class is built. `Match` checks a node once and merges
 * the property results into one result. `MultiMatchCompound` is lazy and threads a running result
 * through the property matchers in declaration order, yielding every way the node can match.
 * `GenerateMatchinePattern` writes the same structure as pattern text. Optional properties follow
 * one rule throughout: a value is matched only when the option matcher is `Specified`, both absent
 * pass, and any mismatch fails.
 */
namespace Miberia.Python.AST.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class PyDelTAtomTargetMatcher: BaseTypeMatcher
    {
        /// <summary>
        /// Yields nothing when the node is not a `PyDelTAtomTarget`; otherwise it yields every
        /// result the `Target` matcher produces from the incoming result, in the order that matcher
        /// yields them.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // Holds the incoming result, which seeds the `Target` matcher, so bindings made
            // earlier in an enclosing match carry into this one.
            IMatchResult currentResult = currBs;

            // The type test replaces a failure result: a node of another type gives an empty
            // sequence, so callers enumerating alternatives see no match.
            if (compound is PyDelTAtomTarget)
            {
                // Match matchProperty content to be more defensive in case a strategy is not returning atom aggregated
                var matchPropertyValue = (PyDelTAtomTarget)compound;

                // Apply target property matcher
                foreach(var TargetMatchResult in TargetPropMatcher.MultiMatchCompound(matchPropertyValue.Target, currentResult, ctxt))
                {
                    // The running result is updated before each yield, so each yielded value is
                    // the full result for one alternative, not only the part added here.
                    currentResult = TargetMatchResult;
                    yield return currentResult;
                }
            }
        }

        /// <summary>
        /// Writes this node's pattern as a type test on `_` followed by a colon and a group holding
        /// one property clause. For a `Target` sub-pattern T the text is `(PyDelTAtomTarget _:
        /// ((@`_.Target` :T)))`.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyDelTAtomTarget _");
            builder.Append(": (");//-(
            builder.Append("(");//-(
            // The property is named through `_`, the variable the type test just bound, and the
            // `Target` matcher appends its own pattern right after the colon.
            builder.Append("@`_.Target` :");//-PropDescrTextMatcher(
            TargetPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");//-)
            builder.Append(")");//-)
            // Three closing brackets balance the three openings: the outer one, the one after the
            // colon and the one around the property clause.
            builder.Append(")");//-)
        }
    }
}
public abstract partial class MatcherProcessor
{
    /// <summary>
    /// Matches a `PyDelTAtomTargetsB` node, whose only property, `DelTargets`, is optional and is
    /// checked through an `OptionMatcher`.
    /// </summary>
    public class PyDelTAtomTargetsBMatcher: BaseTypeMatcher
    {
        /// <summary>
        /// Says whether a `DelTargets` value is expected; when it is `Specified`, its `Matcher`
        /// checks that value.
        /// </summary>
        private OptionMatcher DelTargetsPropMatcher;

        public PyDelTAtomTargetsBMatcher(OptionMatcher DelTargetsPropMatcher)
        {
            this.DelTargetsPropMatcher = DelTargetsPropMatcher;
        }

        /// <summary>
        /// Matches in one pass and returns a single merged result. Wrong node type or a failed
        /// `DelTargets` check returns a failing result, and success returns `MatchResult(true)`
        /// combined with the property's result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult processMatchResult;

            // The type test guards the cast below; any other node type goes straight to
            // `MatchResult.Fail` in the else branch.
            if (compound is PyDelTAtomTargetsB)
            {
                IMatchResult subMatchResult;
                var invoke = (PyDelTAtomTargetsB)compound;

                // Starts from a plain success so that `Combine` can merge the property's result
                // into it, and a node with nothing to merge still succeeds.
                processMatchResult = new MatchResult(true);

                // Presence of the value and `Specified` on the matcher must agree. If both hold,
                // the inner matcher decides; if neither holds, the check passes; a value with no
                // expectation, or an expectation with no value, fails.
                if (invoke.DelTargets.HasValue && DelTargetsPropMatcher.Specified)
                {
                    subMatchResult = DelTargetsPropMatcher.Matcher.MatchCompound(invoke.DelTargets.Value);
                }
                else if (!invoke.DelTargets.HasValue && !DelTargetsPropMatcher.Specified)//Both Unspecified pass
                {
                    // Example: `DelTargets` absent and the option left unspecified gives this
                    // plain success, so the whole node matches with nothing added by this
                    // property.
                    subMatchResult = new MatchResult(true);
                }
                else
                    subMatchResult = MatchResult.Fail;

                //Fail if the match was not successful
                if (!subMatchResult.Success) return subMatchResult;
                //For contextual accumulation of results
                else
                    processMatchResult = processMatchResult.Combine(subMatchResult);
            }
            else
            {
                // The node type does not match, so the property is never looked at.
                return MatchResult.Fail;
            }

            return processMatchResult;
        }

        /// <summary>
        /// The lazy form of `Match`: every result it yields is the incoming result extended by one
        /// way the `DelTargets` value matches. A mismatched option or a wrong node type ends the
        /// sequence with nothing yielded.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;

            // Nodes of other types fall through and produce an empty sequence instead of a failure
            // value.
            if (compound is PyDelTAtomTargetsB)
            {
                // Match matchProperty content to be more defensive in case a strategy is not returning atom aggregated
                var matchPropertyValue = (PyDelTAtomTargetsB)compound;

                // Specified, apply subMatchProcessor
                IEnumerable<IMatchResult> DelTargetspropMatchResult;
                // Same agreement rule as in `Match`, applied to sequences. When both sides agree
                // the value is present, the inner matcher gets the current result as its seed and
                // can yield several results.
                if (matchPropertyValue.DelTargets.HasValue && DelTargetsPropMatcher.Specified)
                {
                    DelTargetspropMatchResult = DelTargetsPropMatcher.Matcher.MultiMatchCompound(matchPropertyValue.DelTargets.Value, currentResult, ctxt);
                }

                // None due to option type, no subMatchProcessor
                else if (!matchPropertyValue.DelTargets.HasValue && !DelTargetsPropMatcher.Specified)
                {
                    // With no value and nothing expected, the incoming result passes through
                    // unchanged as a one-item sequence. This keeps the loop below the same for
                    // both branches.
                    DelTargetspropMatchResult = MatchResult.SingleElementSequence(currentResult);
                }

                // None when specified (non), fails
                else yield break;

                //For cascade matching to the output result
                foreach (var DelTargetsMatchResult in DelTargetspropMatchResult)
                {
                    // Each alternative from the option becomes the current result before it is
                    // yielded, so the caller receives complete results.
                    currentResult = DelTargetsMatchResult;
                    yield return currentResult;
                }
            }
        }

        /// <summary>
        /// Writes `(PyDelTAtomTargetsB _: ((@`_.DelTargets` :O)))`, where O is whatever the option
        /// matcher writes, including its unspecified form.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyDelTAtomTargetsB _");
            builder.Append(": (");//-(
            builder.Append("(");//-(
            // The option matcher writes its own pattern after this clause, so an unspecified
            // option still appears in the text.
            builder.Append("@`_.DelTargets` :");//-PropDescrOptionMatcher(
            DelTargetsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");//-)
            builder.Append(")");//-)
            builder.Append(")");//-)
        }
    }
}
public abstract partial class MatcherProcessor
{
    /// <summary>
    /// Mirrors `PyDelTAtomTargetsBMatcher` for `PyDelTAtomTargetsP` nodes and uses the same option
    /// rule for `DelTargets`. Only the node type tested and the type name written into the pattern
    /// differ.
    /// </summary>
    public class PyDelTAtomTargetsPMatcher: BaseTypeMatcher
    {
        private OptionMatcher DelTargetsPropMatcher;

        public PyDelTAtomTargetsPMatcher(OptionMatcher DelTargetsPropMatcher)
        {
            this.DelTargetsPropMatcher = DelTargetsPropMatcher;
        }

        /// <summary>
        /// Returns one merged result. It fails on another node type or when the presence of
        /// `DelTargets` disagrees with whether the option matcher is `Specified`.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult processMatchResult;

            if (compound is PyDelTAtomTargetsP)
            {
                IMatchResult subMatchResult;
                var invoke = (PyDelTAtomTargetsP)compound;

                processMatchResult = new MatchResult(true);

                // Example: a node carrying a `DelTargets` value checked against an unspecified
                // option goes to the final else and fails, even though no inner matcher runs.
                if (invoke.DelTargets.HasValue && DelTargetsPropMatcher.Specified)
                {
                    subMatchResult = DelTargetsPropMatcher.Matcher.MatchCompound(invoke.DelTargets.Value);
                }
                else if (!invoke.DelTargets.HasValue && !DelTargetsPropMatcher.Specified)//Both Unspecified pass
                {
                    subMatchResult = new MatchResult(true);
                }
                else
                    subMatchResult = MatchResult.Fail;

                //Fail if the match was not successful
                if (!subMatchResult.Success) return subMatchResult;
                //For contextual accumulation of results
                else
                    processMatchResult = processMatchResult.Combine(subMatchResult);
            }
            else
            {
                return MatchResult.Fail;
            }

            return processMatchResult;
        }

        /// <summary>
        /// Lazy alternative of `Match`. It yields each result the `DelTargets` option can produce
        /// from the incoming result, and nothing when the type or the option presence does not
        /// match.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;

            if (compound is PyDelTAtomTargetsP)
            {
                // Match matchProperty content to be more defensive in case a strategy is not returning atom aggregated
                var matchPropertyValue = (PyDelTAtomTargetsP)compound;

                // Specified, apply subMatchProcessor
                IEnumerable<IMatchResult> DelTargetspropMatchResult;
                // The inner matcher is called once, with the current result as its seed, before
                // enumeration starts. Later changes to `currentResult` inside the loop do not
                // reach that call.
                if (matchPropertyValue.DelTargets.HasValue && DelTargetsPropMatcher.Specified)
                {
                    DelTargetspropMatchResult = DelTargetsPropMatcher.Matcher.MultiMatchCompound(matchPropertyValue.DelTargets.Value, currentResult, ctxt);
                }

                // None due to option type, no subMatchProcessor
                else if (!matchPropertyValue.DelTargets.HasValue && !DelTargetsPropMatcher.Specified)
                {
                    DelTargetspropMatchResult = MatchResult.SingleElementSequence(currentResult);
                }

                // None when specified (non), fails
                else yield break;

                //For cascade matching to the output result
                foreach (var DelTargetsMatchResult in DelTargetspropMatchResult)
                {
                    currentResult = DelTargetsMatchResult;
                    yield return currentResult;
                }
            }
        }

        /// <summary>
        /// Writes `(PyDelTAtomTargetsP _: ((@`_.DelTargets` :O)))`, the same shape as the B variant
        /// with only the type name changed.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyDelTAtomTargetsP _");
            builder.Append(": (");//-(
            builder.Append("(");//-(
            builder.Append("@`_.DelTargets` :");//-PropDescrOptionMatcher(
            DelTargetsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");//-)
            builder.Append(")");//-)
            builder.Append(")");//-)
        }
    }
}
public abstract partial class MatcherProcessor
{
    /// <summary>
    /// Matches a `PyDelTName` node by sending its `Name` property, an atom and not a compound, to
    /// one inner matcher.
    /// </summary>
    public class PyDelTNameMatcher: BaseTypeMatcher
    {
        /// <summary>
        /// Checks the `Name` atom; it is used through `MatchAtom` and `MultiMatchAtom`, not through
        /// the compound entry points.
        /// </summary>
        private IMatcher NamePropMatcher;

        public PyDelTNameMatcher(IMatcher NamePropMatcher)
        {
            this.NamePropMatcher = NamePropMatcher;
        }

        /// <summary>
        /// Single-result match. It fails on another node type, returns the name matcher's own
        /// result if that result fails, and otherwise returns a success merged with that result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult processMatchResult;

            if (compound is PyDelTName)
            {
                IMatchResult subMatchResult;
                var invoke = (PyDelTName)compound;

                processMatchResult = new MatchResult(true);

                // `Name` is an atom, so it goes through `MatchAtom`. A failed result from here is
                // returned as it is, not replaced by `MatchResult.Fail`.
                subMatchResult = NamePropMatcher.MatchAtom(invoke.Name);

                //Fail if the match was not successful
                if (!subMatchResult.Success) return subMatchResult;
                //For contextual accumulation of results
                else
                    processMatchResult = processMatchResult.Combine(subMatchResult);
            }
            else
            {
                return MatchResult.Fail;
            }

            return processMatchResult;
        }

        /// <summary>
        /// Yields one result for each way the `Name` atom matches, each built on the incoming
        /// result. Another node type yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;

            if (compound is PyDelTName)
            {
                // Match matchProperty content to be more defensive in case a strategy is not returning atom aggregated
                var matchPropertyValue = (PyDelTName)compound;

                // Apply Name property matcher
                foreach(var NameMatchResult in NamePropMatcher.MultiMatchAtom(matchPropertyValue.Name, currentResult, ctxt))
                {
                    currentResult = NameMatchResult;
                    yield return currentResult;
                }
            }
        }

        /// <summary>
        /// Writes `(PyDelTName _: ((@`_.Name` :N)))`, with N being the name matcher's own pattern
        /// text.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyDelTName _");
            builder.Append(": (");//-(
            builder.Append("(");//-(
            builder.Append("@`_.Name` :");//-PropDescrTextMatcher(
            NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");//-)
            builder.Append(")");//-)
            builder.Append(")");//-)
        }
    }
}
public abstract partial class MatcherProcessor
{
    /// <summary>
    /// Matches a `PyBracedSlices` node through its `Slices` compound, which is handed to a single
    /// inner matcher.
    /// </summary>
    public class PyBracedSlicesMatcher: BaseTypeMatcher
    {
        private IMatcher SlicesPropMatcher;

        public PyBracedSlicesMatcher(IMatcher SlicesPropMatcher)
        {
            this.SlicesPropMatcher = SlicesPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult processMatchResult;

            if (compound is PyBracedSlices)
            {
                IMatchResult subMatchResult;
                var invoke = (PyBracedSlices)compound;

                processMatchResult = new MatchResult(true);

                // `Slices` is checked as a compound. Its result decides the outcome: a failure is
                // returned as it is, and a success is merged into the starting success.
                subMatchResult = SlicesPropMatcher.MatchCompound(invoke.Slices);

                //Fail if the match was not successful
                if (!subMatchResult.Success) return subMatchResult;
                //For contextual accumulation of results
                else
                    processMatchResult = processMatchResult.Combine(subMatchResult);
            }
            else
            {
                return MatchResult.Fail;
            }

            return processMatchResult;
        }

        /// <summary>
        /// Lazily yields every result the `Slices` matcher produces when seeded with the incoming
        /// result; another node type yields an empty sequence.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;

            if (compound is PyBracedSlices)
            {
                // Match matchProperty content to be more defensive in case a strategy is not returning atom aggregated
                var matchPropertyValue = (PyBracedSlices)compound;

                // Apply Slices property matcher
                foreach(var SlicesMatchResult in SlicesPropMatcher.MultiMatchCompound(matchPropertyValue.Slices, currentResult, ctxt))
                {
                    currentResult = SlicesMatchResult;
                    yield return currentResult;
                }
            }
        }

        /// <summary>
        /// Writes `(PyBracedSlices _: ((@`_.Slices` :S)))`, where S is the slices matcher's
        /// pattern.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyBracedSlices _");
            builder.Append(": (");//-(
            builder.Append("(");//-(
            builder.Append("@`_.Slices` :");//-PropDescrTextMatcher(
            SlicesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");//-)
            builder.Append(")");//-)
            builder.Append(")");//-)
        }
    }
}
public abstract partial class MatcherProcessor
{
    /// <summary>
    /// Matches a `PyDelTargets` node in two steps: first its sequence of `PyDelTarget` items, then
    /// its optional trailing `Comma` atom, and both must succeed.
    /// </summary>
    public class PyDelTargetsMatcher: BaseTypeMatcher
    {
        /// <summary>
        /// Sequence matcher for the `Target` items. It is always called with 0 and the whole
        /// `Target` value.
        /// </summary>
        private ISeqMatcher<PyDelTarget> TargetPropMatcher;
        /// <summary>
        /// Option matcher for the trailing `Comma`, under the same rule of agreement between
        /// presence and `Specified`.
        /// </summary>
        private OptionMatcher CommaPropMatcher;

        public PyDelTargetsMatcher(ISeqMatcher<PyDelTarget> TargetPropMatcher, OptionMatcher CommaPropMatcher)
        {
            this.TargetPropMatcher = TargetPropMatcher;
            this.CommaPropMatcher = CommaPropMatcher;
        }

        /// <summary>
        /// Checks `Target`, then `Comma`, and stops at the first failure. When both succeed, each
        /// result is combined into the running success in that order.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult processMatchResult;

            if (compound is PyDelTargets)
            {
                IMatchResult subMatchResult;
                var invoke = (PyDelTargets)compound;

                processMatchResult = new MatchResult(true);

                // The sequence matcher receives 0 together with the full `Target` sequence. A
                // failure here returns before `Comma` is looked at.
                subMatchResult = TargetPropMatcher.Match(0, invoke.Target);

                //Fail if the match was not successful
                if (!subMatchResult.Success) return subMatchResult;
                //For contextual accumulation of results
                else
                    processMatchResult = processMatchResult.Combine(subMatchResult);

                // Example: a node with a trailing comma matched against an option that is not
                // `Specified` fails here, even if the targets matched.
                if (invoke.Comma.HasValue && CommaPropMatcher.Specified)
                {
                    subMatchResult = CommaPropMatcher.Matcher.MatchAtom(invoke.Comma.Value);
                }
                else if (!invoke.Comma.HasValue && !CommaPropMatcher.Specified)//Both Unspecified pass
                {
                    subMatchResult = new MatchResult(true);
                }
                else
                    subMatchResult = MatchResult.Fail;

                //Fail if the match was not successful
                if (!subMatchResult.Success) return subMatchResult;
                //For contextual accumulation of results
                else
                    processMatchResult = processMatchResult.Combine(subMatchResult);
            }
            else
            {
                return MatchResult.Fail;
            }

            return processMatchResult;
        }

        /// <summary>
        /// Backtracking match. For each way the `Target` sequence matches, it tries the `Comma`
        /// option from that result and yields every combined result. With two target alternatives
        /// and one comma alternative each, two results are yielded.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;

            if (compound is PyDelTargets)
            {
                // Match matchProperty content to be more defensive in case a strategy is not returning atom aggregated
                var matchPropertyValue = (PyDelTargets)compound;

                // Apply Target property matcher
                foreach(var TargetMatchResult in TargetPropMatcher.MultiMatch(0, matchPropertyValue.Target, currentResult, ctxt))
                {
                    // The outer result seeds the comma step. Each new outer alternative resets
                    // `currentResult`, so comma results from an earlier alternative never leak
                    // into a later one.
                    currentResult = TargetMatchResult;
                    // Specified, apply subMatchProcessor
                    IEnumerable<IMatchResult> CommapropMatchResult;
                    // The presence check does not depend on the target alternative, so it gives
                    // the same branch on every pass of the outer loop.
                    if (matchPropertyValue.Comma.HasValue && CommaPropMatcher.Specified)
                    {
                        CommapropMatchResult = CommaPropMatcher.Matcher.MultiMatchAtom(matchPropertyValue.Comma.Value, currentResult, ctxt);
                    }

                    // None due to option type, no subMatchProcessor
                    else if (!matchPropertyValue.Comma.HasValue && !CommaPropMatcher.Specified)
                    {
                        // No comma and none expected: the target result passes through as the only
                        // comma alternative.
                        CommapropMatchResult = MatchResult.SingleElementSequence(currentResult);
                    }

                    // None when specified (non), fails
                    else yield break;

                    //For cascade matching to the output result
                    foreach (var CommaMatchResult in CommapropMatchResult)
                    {
                        currentResult = CommaMatchResult;
                        yield return currentResult;
                    }
                }
            }
        }

        /// <summary>
        /// Writes two property clauses joined by `&amp;`: `(PyDelTargets _: ((@`_.Target`
        /// :S)&amp;(@`_.Comma` :O)))`, in the same order the match methods check them.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyDelTargets _");
            builder.Append(": (");//-(
            builder.Append("(");//-(
            builder.Append("@`_.Target` :");//-PropDescrSeqMatcher(
            TargetPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");//-)
            // `&` joins the property clauses inside the group after the colon, and each clause
            // keeps its own brackets.
            builder.Append("&");//-&
            builder.Append("(");//-(
            builder.Append("@`_.Comma` :");//-PropDescrOptionMatcher(
            CommaPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");//-)
            builder.Append(")");//-)
            builder.Append(")");//-)
        }
    }
}
public abstract partial class MatcherProcessor
{
    /// <summary>
    /// Matches a `PyDotName` node by checking its `Name` atom with one inner matcher, just as
    /// `PyDelTNameMatcher` does for its node type.
    /// </summary>
    public class PyDotNameMatcher: BaseTypeMatcher
    {
        private IMatcher NamePropMatcher;

        public PyDotNameMatcher(IMatcher NamePropMatcher)
        {
            this.NamePropMatcher = NamePropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult processMatchResult;

            if (compound is PyDotName)
            {
                IMatchResult subMatchResult;
                var invoke = (PyDotName)compound;

                processMatchResult = new MatchResult(true);

                // The name is checked as an atom. Its failing result is returned directly, and a
                // success is merged into the starting success.
                subMatchResult = NamePropMatcher.MatchAtom(invoke.Name);

                //Fail if the match was not successful
                if (!subMatchResult.Success) return subMatchResult;
                //For contextual accumulation of results
                else
                    processMatchResult = processMatchResult.Combine(subMatchResult);
            }
            else
            {
                return MatchResult.Fail;
            }

            return processMatchResult;
        }

        /// <summary>
        /// Yields each way the `Name` atom matches, seeded with the incoming result; another node
        /// type yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;

            if (compound is PyDotName)
            {
                // Match matchProperty content to be more defensive in case a strategy is not returning atom aggregated
                var matchPropertyValue = (PyDotName)compound;

                // Apply Name property matcher
                foreach(var NameMatchResult in NamePropMatcher.MultiMatchAtom(matchPropertyValue.Name, currentResult, ctxt))
                {
                    currentResult = NameMatchResult;
                    yield return currentResult;
                }
            }
        }

        /// <summary>
        /// Writes `(PyDotName _: ((@`_.Name` :N)))`.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyDotName _");
            builder.Append(": (");//-(
            builder.Append("(");//-(
            builder.Append("@`_.Name` :");//-PropDescrTextMatcher(
            NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");//-)
            builder.Append(")");//-)
            builder.Append(")");//-)
        }
    }
}
public abstract partial class MatcherProcessor
{
    /// <summary>
    /// Matches a `PyStarTargetsListSeq` node: a sequence of `PyStarTarget` items followed by an
    /// optional `Comma`, handled the same way as in `PyDelTargetsMatcher`.
    /// </summary>
    public class PyStarTargetsListSeqMatcher: BaseTypeMatcher
    {
        /// <summary>
        /// Sequence matcher for `StarTarget`, always called with 0 and the whole sequence.
        /// </summary>
        private ISeqMatcher<PyStarTarget> StarTargetPropMatcher;
        private OptionMatcher CommaPropMatcher;

        public PyStarTargetsListSeqMatcher(ISeqMatcher<PyStarTarget> StarTargetPropMatcher, OptionMatcher CommaPropMatcher)
        {
            this.StarTargetPropMatcher = StarTargetPropMatcher;
            this.CommaPropMatcher = CommaPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult processMatchResult;

            if (compound is PyStarTargetsListSeq)
            {
                IMatchResult subMatchResult;
                var invoke = (PyStarTargetsListSeq)compound;

                processMatchResult = new MatchResult(true);

                // The sequence is matched first. If it fails, its result is returned and the comma
                // is never checked.
                subMatchResult = StarTargetPropMatcher.Match(0, invoke.StarTarget);

                //Fail if the match was not successful
                if (!subMatchResult.Success) return subMatchResult;
                //For contextual accumulation of results
                else
                    processMatchResult = processMatchResult.Combine(subMatchResult);

                if (invoke.Comma.HasValue && CommaPropMatcher.Specified)
                {
                    subMatchResult = CommaPropMatcher.Matcher.MatchAtom(invoke.Comma.Value);
                }
                else if (!invoke.Comma.HasValue && !CommaPropMatcher.Specified)//Both Unspecified pass
                {
                    subMatchResult = new MatchResult(true);
                }
                else
                    subMatchResult = MatchResult.Fail;

                //Fail if the match was not successful
                if (!subMatchResult.Success) return subMatchResult;
                //For contextual accumulation of results
                else
                    processMatchResult = processMatchResult.Combine(subMatchResult);
            }
            else
            {
                return MatchResult.Fail;
            }

            return processMatchResult;
        }

        /// <summary>
        /// For each alternative of the `StarTarget` sequence, the comma option is tried seeded with
        /// that alternative, and every combined result is yielded. No alternative from the sequence
        /// means nothing is yielded.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;

            if (compound is PyStarTargetsListSeq)
            {
                // Match matchProperty content to be more defensive in case a strategy is not returning atom aggregated
                var matchPropertyValue = (PyStarTargetsListSeq)compound;

                // Apply StarTarget property matcher
                foreach(var StarTargetMatchResult in StarTargetPropMatcher.MultiMatch(0, matchPropertyValue.StarTarget, currentResult, ctxt))
                {
                    // Resetting from the outer alternative keeps each comma attempt independent of
                    // the one before.
                    currentResult = StarTargetMatchResult;
                    // Specified, apply subMatchProcessor
                    IEnumerable<IMatchResult> CommapropMatchResult;
                    if (matchPropertyValue.Comma.HasValue && CommaPropMatcher.Specified)
                    {
                        CommapropMatchResult = CommaPropMatcher.Matcher.MultiMatchAtom(matchPropertyValue.Comma.Value, currentResult, ctxt);
                    }

                    // None due to option type, no subMatchProcessor
                    else if (!matchPropertyValue.Comma.HasValue && !CommaPropMatcher.Specified)
                    {
                        CommapropMatchResult = MatchResult.SingleElementSequence(currentResult);
                    }

                    // None when specified (non), fails
                    else yield break;

                    //For cascade matching to the output result
                    foreach (var CommaMatchResult in CommapropMatchResult)
                    {
                        currentResult = CommaMatchResult;
                        yield return currentResult;
                    }
                }
            }
        }

        /// <summary>
        /// Writes `(PyStarTargetsListSeq _: ((@`_.StarTarget` :S)&amp;(@`_.Comma` :O)))`.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyStarTargetsListSeq _");
            builder.Append(": (");//-(
            builder.Append("(");//-(
            builder.Append("@`_.StarTarget` :");//-PropDescrSeqMatcher(
            StarTargetPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");//-)
            builder.Append("&");//-&
            builder.Append("(");//-(
            builder.Append("@`_.Comma` :");//-PropDescrOptionMatcher(
            CommaPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");//-)
            builder.Append(")");//-)
            builder.Append(")");//-)
        }
    }
}
public abstract partial class MatcherProcessor
{
    /// <summary>
    /// Matches a `PyTPrimaryBracedSlices` node through two required compounds, `TPrimary` and then
    /// `BracedSlices`, each with its own inner matcher.
    /// </summary>
    public class PyTPrimaryBracedSlicesMatcher: BaseTypeMatcher
    {
        private IMatcher TPrimaryPropMatcher;
        private IMatcher BracedSlicesPropMatcher;

        public PyTPrimaryBracedSlicesMatcher(IMatcher TPrimaryPropMatcher, IMatcher BracedSlicesPropMatcher)
        {
            this.TPrimaryPropMatcher = TPrimaryPropMatcher;
            this.BracedSlicesPropMatcher = BracedSlicesPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult processMatchResult;

            if (compound is PyTPrimaryBracedSlices)
            {
                IMatchResult subMatchResult;
                var invoke = (PyTPrimaryBracedSlices)compound;

                processMatchResult = new MatchResult(true);

                // `TPrimary` is checked first. If it fails, `BracedSlices` is never evaluated and
                // the failing result is returned.
                subMatchResult = TPrimaryPropMatcher.MatchCompound(invoke.TPrimary);

                //Fail if the match was not successful
                if (!subMatchResult.Success) return subMatchResult;
                //For contextual accumulation of results
                else
                    processMatchResult = processMatchResult.Combine(subMatchResult);

                // Runs only after `TPrimary` has succeeded, and its result is merged after the
                // `TPrimary` result.
                subMatchResult = BracedSlicesPropMatcher.MatchCompound(invoke.BracedSlices);

                //Fail if the match was not successful
                if (!subMatchResult.Success) return subMatchResult;
                //For contextual accumulation of results
                else
                    processMatchResult = processMatchResult.Combine(subMatchResult);
            }
            else
            {
                return MatchResult.Fail;
            }

            return processMatchResult;
        }

        /// <summary>
        /// Nested backtracking: each `TPrimary` alternative seeds the `BracedSlices` matcher, and
        /// every pair that succeeds yields one result. If either property yields nothing for a
        /// seed, that seed contributes no output.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;

            if (compound is PyTPrimaryBracedSlices)
            {
                // Match matchProperty content to be more defensive in case a strategy is not returning atom aggregated
                var matchPropertyValue = (PyTPrimaryBracedSlices)compound;

                // Apply TPrimary property matcher
                foreach(var TPrimaryMatchResult in TPrimaryPropMatcher.MultiMatchCompound(matchPropertyValue.TPrimary, currentResult, ctxt))
                {
                    // `currentResult` is set from the outer alternative before the inner matcher
                    // is created, so the inner matcher starts from that alternative and not from
                    // an earlier inner result.
                    currentResult = TPrimaryMatchResult;
                    // Apply property BracedSlices matcher
                    foreach(var BracedSlicesMatchResult in BracedSlicesPropMatcher.MultiMatchCompound(matchPropertyValue.BracedSlices, currentResult, ctxt))
                    {
                        // Each yielded value carries the bindings from both properties, because
                        // the inner matcher was seeded with the outer result.
                        currentResult = BracedSlicesMatchResult;
                        yield return currentResult;
                    }
                }
            }
        }

        /// <summary>
        /// Writes `(PyTPrimaryBracedSlices _: ((@`_.TPrimary` :P)&amp;(@`_.BracedSlices` :B)))`,
        /// with the properties in the same order as matching.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyTPrimaryBracedSlices _");
            builder.Append(": (");//-(
            builder.Append("(");//-(
            builder.Append("@`_.TPrimary` :");//-PropDescrTextMatcher(
            TPrimaryPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");//-)
            builder.Append("&");//-&
            builder.Append("(");//-(
            builder.Append("@`_.BracedSlices` :");//-PropDescrTextMatcher(
            BracedSlicesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");//-)
            builder.Append(")");//-)
            builder.Append(")");//-)
        }
    }
}
public abstract partial class MatcherProcessor
{
    /// <summary>
    /// Matches a `PyTPrimaryDotName` node through two required compounds, `TPrimary` and then
    /// `DotName`, in that fixed order.
    /// </summary>
    public class PyTPrimaryDotNameMatcher: BaseTypeMatcher
    {
        private IMatcher TPrimaryPropMatcher;
        private IMatcher DotNamePropMatcher;

        public PyTPrimaryDotNameMatcher(IMatcher TPrimaryPropMatcher, IMatcher DotNamePropMatcher)
        {
            this.TPrimaryPropMatcher = TPrimaryPropMatcher;
            this.DotNamePropMatcher = DotNamePropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult processMatchResult;

            if (compound is PyTPrimaryDotName)
            {
                IMatchResult subMatchResult;
                var invoke = (PyTPrimaryDotName)compound;

                processMatchResult = new MatchResult(true);

                subMatchResult = TPrimaryPropMatcher.MatchCompound(invoke.TPrimary);

                //Fail if the match was not successful
                if (!subMatchResult.Success) return subMatchResult;
                //For contextual accumulation of results
                else
                    processMatchResult = processMatchResult.Combine(subMatchResult);

                // Reached only when `TPrimary` succeeded; a failure here is returned unchanged and
                // discards the earlier success.
                subMatchResult = DotNamePropMatcher.MatchCompound(invoke.DotName);

                //Fail if the match was not successful
                if (!subMatchResult.Success) return subMatchResult;
                //For contextual accumulation of results
                else
                    processMatchResult = processMatchResult.Combine(subMatchResult);
            }
            else
            {
                return MatchResult.Fail;
            }

            return processMatchResult;
        }

        /// <summary>
        /// Yields every pairing of a `TPrimary` alternative with a `DotName` alternative seeded
        /// from it, in nested order: for each outer alternative, all of its inner ones.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;

            if (compound is PyTPrimaryDotName)
            {
                // Match matchProperty content to be more defensive in case a strategy is not returning atom aggregated
                var matchPropertyValue = (PyTPrimaryDotName)compound;

                // Apply TPrimary property matcher
                foreach(var TPrimaryMatchResult in TPrimaryPropMatcher.MultiMatchCompound(matchPropertyValue.TPrimary, currentResult, ctxt))
                {
                    currentResult = TPrimaryMatchResult;
                    // Apply property DotName matcher
                    foreach(var DotNameMatchResult in DotNamePropMatcher.MultiMatchCompound(matchPropertyValue.DotName, currentResult, ctxt))
                    {
                        // Each result is complete because the `DotName` matcher extended the
                        // result produced by `TPrimary`.
                        currentResult = DotNameMatchResult;
                        yield return currentResult;
                    }
                }
            }
        }

        /// <summary>
        /// Writes `(PyTPrimaryDotName _: ((@`_.TPrimary` :P)&amp;(@`_.DotName` :D)))`.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyTPrimaryDotName _");
            builder.Append(": (");//-(
            builder.Append("(");//-(
            builder.Append("@`_.TPrimary` :");//-PropDescrTextMatcher(
            TPrimaryPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");//-)
            builder.Append("&");//-&
            builder.Append("(");//-(
            builder.Append("@`_.DotName` :");//-PropDescrTextMatcher(
            DotNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");//-)
            builder.Append(")");//-)
            builder.Append(")");//-)
        }
    }
}
public abstract partial class MatcherProcessor
{
    public partial class PySingleSubsAttribTargetBraceMatcher: BaseTypeMatcher
    {
        /// <summary>
        /// Matcher for the `TPrimaryBracedSlices` property of this node; the members that use it
        /// are declared in other parts of the partial class.
        /// </summary>
        private IMatcher TPrimaryBracedSlicesPropMatcher;
    }
}
