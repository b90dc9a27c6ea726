/*
 * Matches PyPrimaryAtomElem nodes through five properties in a fixed order: optional Await,
 * optional BackSlash1, the AtomElem child, optional BackSlash2, then the Tail list. Each optional
 * property succeeds only when the node's value and the pattern's Specified flag agree. If both are
 * present, the inner matcher decides. Match stops at the first property that fails.
 * MultiMatchCompound nests one loop per property and feeds each binding state into the next, so
 * results come out as an ordered cross product. GenerateMatchinePattern emits the five constraints
 * joined by & in the same order.
 */
namespace Snowflake.SnowConvert.Python.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Diagnostics.CodeAnalysis;

    namespace AMG
    {
        public abstract partial class MatcherProcessor: BaseMatcherProcessor
        {
            public partial class PyPrimaryAtomElemMatcher: BaseTypeMatcher
            {
                /// <summary>
                /// The three OptionMatchers pair a Specified flag with an inner Matcher. AtomElem
                /// uses a plain matcher for a single child node.
                /// </summary>
                private OptionMatcher AwaitPropMatcher;
                private OptionMatcher BackSlash1PropMatcher;
                private IMatcher AtomElemPropMatcher;
                private OptionMatcher BackSlash2PropMatcher;
                /// <summary>
                /// Tail holds a list of PyTail nodes, so it takes a sequence matcher instead of a
                /// single-node matcher.
                /// </summary>
                private ISeqMatcher<PyTail> TailPropMatcher;
                public PyPrimaryAtomElemMatcher(OptionMatcher AwaitPropMatcher, OptionMatcher BackSlash1PropMatcher, IMatcher AtomElemPropMatcher, OptionMatcher BackSlash2PropMatcher, ISeqMatcher<PyTail> TailPropMatcher)
                {
                    this.AwaitPropMatcher = AwaitPropMatcher;
                    this.BackSlash1PropMatcher = BackSlash1PropMatcher;
                    this.AtomElemPropMatcher = AtomElemPropMatcher;
                    this.BackSlash2PropMatcher = BackSlash2PropMatcher;
                    this.TailPropMatcher = TailPropMatcher;
                }
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult matchResult;
                    // A node of any other type fails without any property being examined.
                    if ((compound is Snowflake.SnowConvert.Python.AST.PyPrimaryAtomElem)) {
                        IMatchResult curResult;
                        Snowflake.SnowConvert.Python.AST.PyPrimaryAtomElem castNode = ((Snowflake.SnowConvert.Python.AST.PyPrimaryAtomElem)(compound));
                        matchResult = new MatchResult(true);
                        // Presence rule for Await. If the node has a value and the pattern
                        // specifies one, the inner matcher decides. If neither has one, the
                        // property succeeds. If only one has one, it fails. A pattern that
                        // requires Await therefore rejects a node without it.
                        if (((castNode.Await.HasValue == true) 
                                    && (AwaitPropMatcher.Specified == true))) {
                            curResult = AwaitPropMatcher.Matcher.MatchAtom(castNode.Await.Value);
                        }
                        else if (((castNode.Await.HasValue == false) 
                                    && (AwaitPropMatcher.Specified == false))) {
                            curResult = new MatchResult(true);
                        }
                        else {
                            curResult = MatchResult.Fail;
                        }
                        // Each property returns its own failing result immediately, so later
                        // properties run only when all earlier ones matched.
                        if ((curResult.Success == false)) {
                            return curResult;
                        }
                        matchResult = matchResult.Combine(curResult);
                        // The same presence rule applies to BackSlash1, which sits between Await
                        // and AtomElem.
                        if (((castNode.BackSlash1.HasValue == true) 
                                    && (BackSlash1PropMatcher.Specified == true))) {
                            curResult = BackSlash1PropMatcher.Matcher.MatchAtom(castNode.BackSlash1.Value);
                        }
                        else if (((castNode.BackSlash1.HasValue == false) 
                                    && (BackSlash1PropMatcher.Specified == false))) {
                            curResult = new MatchResult(true);
                        }
                        else {
                            curResult = MatchResult.Fail;
                        }
                        if ((curResult.Success == false)) {
                            return curResult;
                        }
                        matchResult = matchResult.Combine(curResult);
                        // AtomElem is required and is matched as a compound node.
                        curResult = AtomElemPropMatcher.MatchCompound(castNode.AtomElem);
                        if ((curResult.Success == false)) {
                            return curResult;
                        }
                        matchResult = matchResult.Combine(curResult);
                        // The same presence rule applies to BackSlash2, after AtomElem.
                        if (((castNode.BackSlash2.HasValue == true) 
                                    && (BackSlash2PropMatcher.Specified == true))) {
                            curResult = BackSlash2PropMatcher.Matcher.MatchAtom(castNode.BackSlash2.Value);
                        }
                        else if (((castNode.BackSlash2.HasValue == false) 
                                    && (BackSlash2PropMatcher.Specified == false))) {
                            curResult = new MatchResult(true);
                        }
                        else {
                            curResult = MatchResult.Fail;
                        }
                        if ((curResult.Success == false)) {
                            return curResult;
                        }
                        matchResult = matchResult.Combine(curResult);
                        // The whole Tail list goes to the sequence matcher, with 0 passed as its
                        // first argument. It is reached only if the four earlier properties
                        // matched.
                        curResult = TailPropMatcher.Match(0, castNode.Tail);
                        if ((curResult.Success == false)) {
                            return curResult;
                        }
                        matchResult = matchResult.Combine(curResult);
                    }
                    else {
                        matchResult = MatchResult.Fail;
                    }
                    return matchResult;
                }
                public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult bs = currBs;
                    // Another node type yields nothing.
                    if ((compound is Snowflake.SnowConvert.Python.AST.PyPrimaryAtomElem)) {
                        Snowflake.SnowConvert.Python.AST.PyPrimaryAtomElem castNode = ((Snowflake.SnowConvert.Python.AST.PyPrimaryAtomElem)(compound));
                        System.Collections.Generic.IEnumerable<IMatchResult> result0;
                        // An Await presence mismatch ends the enumeration before any loop starts.
                        if (((castNode.Await.HasValue == true) 
                                    && (AwaitPropMatcher.Specified == true))) {
                            result0 = AwaitPropMatcher.Matcher.MultiMatchAtom(castNode.Await.Value, bs, ctxt);
                        }
                        else if (((castNode.Await.HasValue == false) 
                                    && (AwaitPropMatcher.Specified == false))) {
                            // When both lack the value, the current state is wrapped as a
                            // one-element sequence, so the next loop runs exactly once.
                            result0 = MatchResult.SingleElementSequence(bs);
                        }
                        else {
                            yield break;
                        }
                        foreach (var result1 in result0){
                            System.Collections.Generic.IEnumerable<IMatchResult> result2;
                            bs = result1;
                            if (((castNode.BackSlash1.HasValue == true) 
                                        && (BackSlash1PropMatcher.Specified == true))) {
                                result2 = BackSlash1PropMatcher.Matcher.MultiMatchAtom(castNode.BackSlash1.Value, bs, ctxt);
                            }
                            else if (((castNode.BackSlash1.HasValue == false) 
                                        && (BackSlash1PropMatcher.Specified == false))) {
                                result2 = MatchResult.SingleElementSequence(bs);
                            }
                            else {
                                // Here break leaves the loop over Await results. Nothing follows
                                // that loop, so the enumeration ends as a yield break would. The
                                // check does not depend on loop variables, so a mismatch stops on
                                // the first pass, before anything is yielded.
                                break;
                            }
                            foreach (var result3 in result2){
                                System.Collections.Generic.IEnumerable<IMatchResult> result4;
                                bs = result3;
                                // AtomElem is matched once for each BackSlash1 result, starting
                                // from that result's state.
                                foreach (var result5 in AtomElemPropMatcher.MultiMatchCompound(castNode.AtomElem, bs, ctxt)){
                                    bs = result5;
                                    // This BackSlash2 check also depends only on the node and the
                                    // pattern. A mismatch therefore stops everything before the
                                    // first yield.
                                    if (((castNode.BackSlash2.HasValue == true) 
                                                && (BackSlash2PropMatcher.Specified == true))) {
                                        result4 = BackSlash2PropMatcher.Matcher.MultiMatchAtom(castNode.BackSlash2.Value, bs, ctxt);
                                    }
                                    else if (((castNode.BackSlash2.HasValue == false) 
                                                && (BackSlash2PropMatcher.Specified == false))) {
                                        result4 = MatchResult.SingleElementSequence(bs);
                                    }
                                    else {
                                        yield break;
                                    }
                                    foreach (var result6 in result4){
                                        bs = result6;
                                        // Each Tail result is one complete match. If Await,
                                        // BackSlash1 and BackSlash2 each give one state, AtomElem
                                        // gives two and Tail gives three for each, six states are
                                        // yielded, in order.
                                        foreach (var result7 in TailPropMatcher.MultiMatch(0, castNode.Tail, bs, ctxt)){
                                            bs = result7;
                                            yield return bs;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    // Output shape: (PyPrimaryAtomElem _: ((@`_.Await` :W)&(@`_.BackSlash1`
                    // :A)&(@`_.AtomElem` :E)&(@`_.BackSlash2` :B)&(@`_.Tail` :T))). Each property
                    // matcher writes its own piece in place of the letters.
                    builder.Append("(");
                    builder.Append("PyPrimaryAtomElem _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Await` :");
                    AwaitPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.BackSlash1` :");
                    BackSlash1PropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.AtomElem` :");
                    AtomElemPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.BackSlash2` :");
                    BackSlash2PropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Tail` :");
                    TailPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
    }
}
