/*
 * Matches syntax-tree nodes (compounds) against patterns, with one matcher class per node kind
 * that holds a sub-matcher for each property of that node. Match gives a single result: it checks
 * the properties in a fixed order, merges their results and stops at the first failure.
 * MultiMatchCompound instead lists, lazily, every way the properties can match, passing the
 * running result from one property to the next so later properties see what earlier ones produced.
 * GenerateMatchinePattern writes the matcher tree back out as pattern text by recursing into each
 * sub-matcher in the same property order.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Miberia.Python.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class PyDoubleStarKvpairPairMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Lists every way the Kvpair property of a PyDoubleStarKvpairPair can match, starting
            /// from the caller's running result currBs. Each result the Kvpair matcher yields is
            /// passed straight through, so this node adds nothing of its own to the result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                // A null compound, or a node of any other type, fails the `is` test, so the method
                // yields nothing, and callers read that as no match.
                if(compound is PyDoubleStarKvpairPair)
                {
                    var c = (PyDoubleStarKvpairPair) compound;
                    // The enumeration is lazy: the Kvpair matcher advances only when the caller
                    // asks for the next result, so a caller that stops after the first match does
                    // no further work.
                    foreach(var KvpairMatchResult in KvpairPropMatcher.MultiMatchCompound(c.Kvpair, currentResult, ctxt))
                    {
                        // currentResult is reassigned before each yield. With a single property
                        // this only keeps the same shape as the multi-property matchers below.
                        currentResult = KvpairMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                    // MultiMatchCompound signals no match with an empty sequence, not with a
                    // failure object.
                    yield break; // fail
                }
            }
            /// <summary>
            /// Writes the node type, the bound name `_` and one clause in parentheses per property.
            /// With a Kvpair sub-pattern X the text is (PyDoubleStarKvpairPair _: ((@`_.Kvpair`
            /// :X))), and the parentheses balance only if every sub-matcher also writes balanced
            /// text.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyDoubleStarKvpairPair _");
                builder.Append(": (");
                builder.Append(@"(");
                // The sub-matcher appends its own pattern straight into the same builder, so the
                // order of the output follows the order of the calls.
                builder.Append(@"@`_.Kvpair` :");KvpairPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            builder.Append(")");
            builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a PyDoubleStarKvpairs node, which holds a sequence of PyDoubleStarKvpair items
        /// and an optional Comma atom.
        /// </summary>
        public class PyDoubleStarKvpairsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matches the item list as a sequence; both Match and MultiMatchCompound start it at
            /// position 0.
            /// </summary>
            ISeqMatcher<PyDoubleStarKvpair> DoubleStarKvpairsPropMatcher;
            /// <summary>
            /// Says whether the pattern expects a comma (Specified) and, if it does, which atom
            /// matcher checks it.
            /// </summary>
            OptionMatcher CommaPropMatcher;
            public PyDoubleStarKvpairsMatcher(ISeqMatcher<PyDoubleStarKvpair> DoubleStarKvpairsPropMatcher, OptionMatcher CommaPropMatcher)
            {
                this.DoubleStarKvpairsPropMatcher = DoubleStarKvpairsPropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
            }
            /// <summary>
            /// Checks the item sequence first, then the comma. The first failing step returns at
            /// once and later steps are skipped; successes are folded into one result with Combine,
            /// starting from an empty successful MatchResult.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is PyDoubleStarKvpairs)
                {
                    var u = (PyDoubleStarKvpairs) compound;
                    var result = new MatchResult(true);
                    var fr = DoubleStarKvpairsPropMatcher.Match(0, u.DoubleStarKvpairs);
                    if(!fr.Success)
                    {
                        // The failing sub-result is returned as it is rather than as
                        // MatchResult.Fail, so whatever it carries reaches the caller.
                        return fr;
                    }
                    result = result.Combine(fr);
                    // Whether the node has a comma must agree with whether the pattern specifies
                    // one. If both have it, the atom matcher runs on the comma value; if neither
                    // has it, this step succeeds and adds nothing; any mismatch fails. For
                    // example, a node with a comma fails against a pattern without one, even if
                    // every item matched.
                    if(u.Comma.HasValue && CommaPropMatcher.Specified) { fr = CommaPropMatcher.Matcher.MatchAtom(u.Comma.Value); }
                    else if(!u.Comma.HasValue && !CommaPropMatcher.Specified) { fr = new MatchResult(true); }
                    else fr = MatchResult.Fail;
                    if(!fr.Success)
                    {
                        return fr;
                    }
                    result = result.Combine(fr);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// For each way the item sequence matches, starting from currBs, tries the comma and
            /// yields each combined result. The output is therefore the item results, each extended
            /// by the comma's results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if(compound is PyDoubleStarKvpairs)
                {
                    var c = (PyDoubleStarKvpairs) compound;
                    foreach(var DoubleStarKvpairsMatchResult in DoubleStarKvpairsPropMatcher.MultiMatch(0, c.DoubleStarKvpairs, currentResult, ctxt))
                    {
                        currentResult = DoubleStarKvpairsMatchResult;
                        IEnumerable<IMatchResult> CommapropMatchResult;
                        // Follows the same three-way rule as Match. The mismatch branch ends the
                        // whole enumeration instead of skipping one item result. This loses
                        // nothing, because the comma test does not depend on the item result and
                        // would fail the same way on every pass.
                        if(c.Comma.HasValue && CommaPropMatcher.Specified)CommapropMatchResult = CommaPropMatcher.Matcher.MultiMatchAtom(c.Comma.Value, currentResult, ctxt);
                        else if(!c.Comma.HasValue && !CommaPropMatcher.Specified)
                        {
                            // When neither the node nor the pattern has a comma, the item result
                            // goes through SingleElementSequence, so the shared loop below can
                            // pass it on without running an atom matcher.
                            CommapropMatchResult = MatchResult.SingleElementSequence(currentResult);
                        }
                        else yield break;
                        // If the comma matcher yields several results, each one is emitted, giving
                        // item × comma combinations. If it yields none, this item result produces
                        // nothing and the outer loop moves to the next one.
                        foreach(var CommaMatchResult in CommapropMatchResult)
                        {
                            currentResult = CommaMatchResult;
                            yield return currentResult;
                        }
                    }
                }
                else
                {
                    yield break; // fail
                }
            }
            /// <summary>
            /// Property clauses are joined by `&amp;`. With item pattern S and comma pattern C the
            /// text is (PyDoubleStarKvpairs _: ((@`_.DoubleStarKvpairs` :S)&amp;(@`_.Comma` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyDoubleStarKvpairs _");
                builder.Append(": (");
                builder.Append(@"(");
                builder.Append(@"@`_.DoubleStarKvpairs` :");DoubleStarKvpairsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.Comma` :");CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            builder.Append(")");
            builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a PyKvpair node through its LExpr and RExpr children, each handled by its own
        /// general matcher.
        /// </summary>
        public class PyKvpairMatcher : BaseTypeMatcher
        {
            IMatcher LExprPropMatcher;
            IMatcher RExprPropMatcher;
            public PyKvpairMatcher(IMatcher LExprPropMatcher, IMatcher RExprPropMatcher)
            {
                this.LExprPropMatcher = LExprPropMatcher;
                this.RExprPropMatcher = RExprPropMatcher;
            }
            /// <summary>
            /// MatchCompound receives only the child, not the result so far. The two sides are
            /// therefore checked independently and merged afterwards with Combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is PyKvpair)
                {
                    var u = (PyKvpair) compound;
                    var result = new MatchResult(true);
                    // A failing LExpr returns at once, so RExpr is never examined.
                    var fr = LExprPropMatcher.MatchCompound(u.LExpr);
                    if(!fr.Success)
                    {
                        return fr;
                    }
                    result = result.Combine(fr);
                    fr = RExprPropMatcher.MatchCompound(u.RExpr);
                    if(!fr.Success)
                    {
                        return fr;
                    }
                    result = result.Combine(fr);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Backtracking search: for each result from LExpr, every RExpr result that starts from
            /// it is yielded. If LExpr gives 2 results and RExpr gives 3 for each, the caller sees
            /// 6. If LExpr gives none, RExpr is never tried.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if(compound is PyKvpair)
                {
                    var c = (PyKvpair) compound;
                    foreach(var LExprMatchResult in LExprPropMatcher.MultiMatchCompound(c.LExpr, currentResult, ctxt))
                    {
                        currentResult = LExprMatchResult;
                        // RExpr starts from LExpr's result rather than from currBs. Whatever the
                        // left side recorded is carried into the right-side match, so the final
                        // yield holds both.
                        foreach(var RExprMatchResult in RExprPropMatcher.MultiMatchCompound(c.RExpr, currentResult, ctxt))
                        {
                            currentResult = RExprMatchResult;
                            yield return currentResult;
                        }
                    }
                }
                else
                {
                    yield break; // fail
                }
            }
            /// <summary>
            /// Writes (PyKvpair _: ((@`_.LExpr` :L)&amp;(@`_.RExpr` :R))) for sub-patterns L and R,
            /// in the same left-then-right order that matching uses.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyKvpair _");
                builder.Append(": (");
                builder.Append(@"(");
                builder.Append(@"@`_.LExpr` :");LExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.RExpr` :");RExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            builder.Append(")");
            builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a PyAdd node through its Left and Right operands. The binary-operator matchers
        /// below keep this layout, and only the node type changes.
        /// </summary>
        public class PyAddMatcher : BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            public PyAddMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Both operands must match. The result of the first failing operand is returned
            /// unchanged, so a Left failure hides any Right failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is PyAdd)
                {
                    var u = (PyAdd) compound;
                    var result = new MatchResult(true);
                    // Left is always checked before Right, so a cheap or selective Left pattern
                    // saves work on Right.
                    var fr = LeftPropMatcher.MatchCompound(u.Left);
                    if(!fr.Success)
                    {
                        return fr;
                    }
                    result = result.Combine(fr);
                    fr = RightPropMatcher.MatchCompound(u.Right);
                    if(!fr.Success)
                    {
                        return fr;
                    }
                    result = result.Combine(fr);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields every Left × Right combination lazily, with Right nested inside Left, so each
            /// Left result is fully explored before the next one is tried.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if(compound is PyAdd)
                {
                    var c = (PyAdd) compound;
                    foreach(var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(c.Left, currentResult, ctxt))
                    {
                        currentResult = LeftMatchResult;
                        // Right takes the Left result as its starting point, so the running result
                        // flows from currBs through Left into Right.
                        foreach(var RightMatchResult in RightPropMatcher.MultiMatchCompound(c.Right, currentResult, ctxt))
                        {
                            currentResult = RightMatchResult;
                            yield return currentResult;
                        }
                    }
                }
                else
                {
                    yield break; // fail
                }
            }
            /// <summary>
            /// Writes (PyAdd _: ((@`_.Left` :L)&amp;(@`_.Right` :R))), recursing into each operand
            /// matcher in turn.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyAdd _");
                builder.Append(": (");
                builder.Append(@"(");
                builder.Append(@"@`_.Left` :");LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.Right` :");RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            builder.Append(")");
            builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a PyBinAnd node. A node of any other type, PyBinOr included, fails at the type
        /// test even when its operands would match.
        /// </summary>
        public class PyBinAndMatcher : BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            public PyBinAndMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Single-result match: Left and then Right, each checked on its own, with successes
            /// merged by Combine into a result that starts out empty and successful.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is PyBinAnd)
                {
                    var u = (PyBinAnd) compound;
                    var result = new MatchResult(true);
                    var fr = LeftPropMatcher.MatchCompound(u.Left);
                    if(!fr.Success)
                    {
                        return fr;
                    }
                    result = result.Combine(fr);
                    fr = RightPropMatcher.MatchCompound(u.Right);
                    if(!fr.Success)
                    {
                        return fr;
                    }
                    result = result.Combine(fr);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Results come in Left order first, then Right order within each Left result. For
            /// example, Left results a1 and a2, with Right yielding b1 and b2 for each, give a1b1,
            /// a1b2, a2b1, a2b2.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if(compound is PyBinAnd)
                {
                    var c = (PyBinAnd) compound;
                    foreach(var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(c.Left, currentResult, ctxt))
                    {
                        currentResult = LeftMatchResult;
                        foreach(var RightMatchResult in RightPropMatcher.MultiMatchCompound(c.Right, currentResult, ctxt))
                        {
                            currentResult = RightMatchResult;
                            yield return currentResult;
                        }
                    }
                }
                else
                {
                    yield break; // fail
                }
            }
            /// <summary>
            /// The type name is the only part of this text that tells it apart from the PyAdd or
            /// PyBinOr pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyBinAnd _");
                builder.Append(": (");
                builder.Append(@"(");
                builder.Append(@"@`_.Left` :");LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.Right` :");RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            builder.Append(")");
            builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a PyBinOr node by its Left and Right operands. The type test is what separates
        /// it from the other binary matchers.
        /// </summary>
        public class PyBinOrMatcher : BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            public PyBinOrMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// A node of the wrong type returns MatchResult.Fail before any operand matcher runs.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is PyBinOr)
                {
                    var u = (PyBinOr) compound;
                    var result = new MatchResult(true);
                    var fr = LeftPropMatcher.MatchCompound(u.Left);
                    if(!fr.Success)
                    {
                        return fr;
                    }
                    result = result.Combine(fr);
                    fr = RightPropMatcher.MatchCompound(u.Right);
                    if(!fr.Success)
                    {
                        return fr;
                    }
                    result = result.Combine(fr);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Stopping the enumeration early is cheap: both loops advance only on demand, so
            /// nothing past the last requested result is computed.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if(compound is PyBinOr)
                {
                    var c = (PyBinOr) compound;
                    foreach(var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(c.Left, currentResult, ctxt))
                    {
                        currentResult = LeftMatchResult;
                        foreach(var RightMatchResult in RightPropMatcher.MultiMatchCompound(c.Right, currentResult, ctxt))
                        {
                            currentResult = RightMatchResult;
                            yield return currentResult;
                        }
                    }
                }
                else
                {
                    yield break; // fail
                }
            }
            /// <summary>
            /// The operand clauses always appear in the order Left, Right, joined by `&amp;`.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyBinOr _");
                builder.Append(": (");
                builder.Append(@"(");
                builder.Append(@"@`_.Left` :");LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.Right` :");RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            builder.Append(")");
            builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a PyDistinct node through its Left and Right operand matchers.
        /// </summary>
        public class PyDistinctMatcher : BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            public PyDistinctMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Returns a combined success only when the node is a PyDistinct and both operand
            /// matches succeed.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is PyDistinct)
                {
                    var u = (PyDistinct) compound;
                    var result = new MatchResult(true);
                    var fr = LeftPropMatcher.MatchCompound(u.Left);
                    if(!fr.Success)
                    {
                        return fr;
                    }
                    result = result.Combine(fr);
                    fr = RightPropMatcher.MatchCompound(u.Right);
                    if(!fr.Success)
                    {
                        return fr;
                    }
                    result = result.Combine(fr);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// If Right yields nothing for some Left result, that Left result adds no output and
            /// the next Left result is tried.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if(compound is PyDistinct)
                {
                    var c = (PyDistinct) compound;
                    foreach(var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(c.Left, currentResult, ctxt))
                    {
                        currentResult = LeftMatchResult;
                        foreach(var RightMatchResult in RightPropMatcher.MultiMatchCompound(c.Right, currentResult, ctxt))
                        {
                            currentResult = RightMatchResult;
                            yield return currentResult;
                        }
                    }
                }
                else
                {
                    yield break; // fail
                }
            }
            /// <summary>
            /// Writes the PyDistinct clause with both operand sub-patterns nested inside it.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyDistinct _");
                builder.Append(": (");
                builder.Append(@"(");
                builder.Append(@"@`_.Left` :");LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.Right` :");RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            builder.Append(")");
            builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a PyDivision node through its Left and Right operand matchers, which are set
        /// once in the constructor.
        /// </summary>
        public class PyDivisionMatcher : BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            public PyDivisionMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Checks the type, then Left, then Right, returning the first failure it meets.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is PyDivision)
                {
                    var u = (PyDivision) compound;
                    var result = new MatchResult(true);
                    var fr = LeftPropMatcher.MatchCompound(u.Left);
                    if(!fr.Success)
                    {
                        return fr;
                    }
                    result = result.Combine(fr);
                    fr = RightPropMatcher.MatchCompound(u.Right);
                    if(!fr.Success)
                    {
                        return fr;
                    }
                    result = result.Combine(fr);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// currBs is the result the caller has built so far. It seeds Left only, and later
            /// results take its place as the loops advance.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if(compound is PyDivision)
                {
                    var c = (PyDivision) compound;
                    foreach(var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(c.Left, currentResult, ctxt))
                    {
                        currentResult = LeftMatchResult;
                        foreach(var RightMatchResult in RightPropMatcher.MultiMatchCompound(c.Right, currentResult, ctxt))
                        {
                            currentResult = RightMatchResult;
                            yield return currentResult;
                        }
                    }
                }
                else
                {
                    yield break; // fail
                }
            }
            /// <summary>
            /// Writes the PyDivision clause; a PyFloorDivision node would not match this pattern's
            /// type name.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyDivision _");
                builder.Append(": (");
                builder.Append(@"(");
                builder.Append(@"@`_.Left` :");LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.Right` :");RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            builder.Append(")");
            builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a PyEq node. Operand order matters, because Left is matched first and its result
        /// seeds Right.
        /// </summary>
        public class PyEqMatcher : BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            public PyEqMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// The two operands are matched independently here; their results meet only in Combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is PyEq)
                {
                    var u = (PyEq) compound;
                    var result = new MatchResult(true);
                    var fr = LeftPropMatcher.MatchCompound(u.Left);
                    if(!fr.Success)
                    {
                        return fr;
                    }
                    result = result.Combine(fr);
                    fr = RightPropMatcher.MatchCompound(u.Right);
                    if(!fr.Success)
                    {
                        return fr;
                    }
                    result = result.Combine(fr);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Every yielded result holds the bindings threaded through both operands, in
            /// Left-then-Right order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if(compound is PyEq)
                {
                    var c = (PyEq) compound;
                    foreach(var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(c.Left, currentResult, ctxt))
                    {
                        currentResult = LeftMatchResult;
                        foreach(var RightMatchResult in RightPropMatcher.MultiMatchCompound(c.Right, currentResult, ctxt))
                        {
                            currentResult = RightMatchResult;
                            yield return currentResult;
                        }
                    }
                }
                else
                {
                    yield break; // fail
                }
            }
            /// <summary>
            /// Writes (PyEq _: ((@`_.Left` :L)&amp;(@`_.Right` :R))) for operand sub-patterns L and
            /// R.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyEq _");
                builder.Append(": (");
                builder.Append(@"(");
                builder.Append(@"@`_.Left` :");LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.Right` :");RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            builder.Append(")");
            builder.Append(")");
            }
        }
        public partial class PyFloorDivisionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Operand matchers for the Left and Right children of a PyFloorDivision node, set once
            /// at construction.
            /// </summary>
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            public PyFloorDivisionMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Fails straight away for any node that is not a PyFloorDivision. Otherwise it matches
            /// Left, then Right, merging the successes with Combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is PyFloorDivision)
                {
                    var u = (PyFloorDivision) compound;
                    var result = new MatchResult(true);
                    var fr = LeftPropMatcher.MatchCompound(u.Left);
                    if(!fr.Success)
                    {
                        return fr;
                    }
                    result = result.Combine(fr);
                    fr = RightPropMatcher.MatchCompound(u.Right);
                    if(!fr.Success)
                    {
                        return fr;
                    }
                    result = result.Combine(fr);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields each Left result extended by each Right result that starts from it. An empty
            /// sequence means no match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if(compound is PyFloorDivision)
                {
                    var c = (PyFloorDivision) compound;
                    foreach(var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(c.Left, currentResult, ctxt))
                    {
                        currentResult = LeftMatchResult;
                        foreach(var RightMatchResult in RightPropMatcher.MultiMatchCompound(c.Right, currentResult, ctxt))
                        {
                            currentResult = RightMatchResult;
                            yield return currentResult;
                        }
                    }
                }
                else
                {
                    yield break; // fail
                }
            }
        }
    }
}
