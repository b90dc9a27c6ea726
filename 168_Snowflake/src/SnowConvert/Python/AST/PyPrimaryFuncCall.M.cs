/*
 * Matches PyPrimaryFuncCall nodes through five properties checked in order: optional Await,
 * optional BackSlash1, the FuncCall child, optional BackSlash2, and the Tail list. Each optional
 * property needs the node's value and the pattern's Specified flag to agree. When both are
 * present, the inner matcher has the final say. Match returns the first failing property's result
 * or a combined success. MultiMatchCompound nests one loop per property, passing each binding
 * state on as the next starting state. GenerateMatchinePattern writes the five constraints joined
 * by &, in that order.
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
            public partial class PyPrimaryFuncCallMatcher: BaseTypeMatcher
            {
                /// <summary>
                /// The three OptionMatchers each carry a Specified flag and an inner Matcher.
                /// FuncCall uses a plain matcher for one child node.
                /// </summary>
                private OptionMatcher AwaitPropMatcher;
                private OptionMatcher BackSlash1PropMatcher;
                private IMatcher FuncCallPropMatcher;
                private OptionMatcher BackSlash2PropMatcher;
                /// <summary>
                /// Tail is a list of PyTail nodes, so it is handled by a sequence matcher rather
                /// than a single-node matcher.
                /// </summary>
                private ISeqMatcher<PyTail> TailPropMatcher;
                public PyPrimaryFuncCallMatcher(OptionMatcher AwaitPropMatcher, OptionMatcher BackSlash1PropMatcher, IMatcher FuncCallPropMatcher, OptionMatcher BackSlash2PropMatcher, ISeqMatcher<PyTail> TailPropMatcher)
                {
                    this.AwaitPropMatcher = AwaitPropMatcher;
                    this.BackSlash1PropMatcher = BackSlash1PropMatcher;
                    this.FuncCallPropMatcher = FuncCallPropMatcher;
                    this.BackSlash2PropMatcher = BackSlash2PropMatcher;
                    this.TailPropMatcher = TailPropMatcher;
                }
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult matchResult;
                    // Any other node type fails before any property is looked at.
                    if ((compound is Snowflake.SnowConvert.Python.AST.PyPrimaryFuncCall)) {
                        IMatchResult curResult;
                        Snowflake.SnowConvert.Python.AST.PyPrimaryFuncCall castNode = ((Snowflake.SnowConvert.Python.AST.PyPrimaryFuncCall)(compound));
                        matchResult = new MatchResult(true);
                        // Presence rule for Await. A value present on both sides is judged by the
                        // inner matcher, absence on both sides is a success, and any mix fails. A
                        // node that has Await fails against a pattern that leaves Await
                        // unspecified.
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
                        // A failed property ends the match at once with its own result, so later
                        // properties are not evaluated.
                        if ((curResult.Success == false)) {
                            return curResult;
                        }
                        matchResult = matchResult.Combine(curResult);
                        // BackSlash1 uses the same presence rule, before FuncCall.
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
                        // FuncCall is required and matched as a compound node.
                        curResult = FuncCallPropMatcher.MatchCompound(castNode.FuncCall);
                        if ((curResult.Success == false)) {
                            return curResult;
                        }
                        matchResult = matchResult.Combine(curResult);
                        // BackSlash2 uses the same presence rule, after FuncCall.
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
                        // The Tail list is matched as a whole by the sequence matcher, with 0 as
                        // its first argument. It runs last, so only nodes that passed every other
                        // property get here.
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
                    // A node of another type produces an empty sequence.
                    if ((compound is Snowflake.SnowConvert.Python.AST.PyPrimaryFuncCall)) {
                        Snowflake.SnowConvert.Python.AST.PyPrimaryFuncCall castNode = ((Snowflake.SnowConvert.Python.AST.PyPrimaryFuncCall)(compound));
                        System.Collections.Generic.IEnumerable<IMatchResult> result0;
                        // A mismatch on Await ends the iteration before any property is matched.
                        if (((castNode.Await.HasValue == true) 
                                    && (AwaitPropMatcher.Specified == true))) {
                            result0 = AwaitPropMatcher.Matcher.MultiMatchAtom(castNode.Await.Value, bs, ctxt);
                        }
                        else if (((castNode.Await.HasValue == false) 
                                    && (AwaitPropMatcher.Specified == false))) {
                            // Absent on both sides: the current state is passed through as a
                            // single element, so the loop below runs once.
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
                                // break exits the loop over Await results, and nothing follows it,
                                // so the iterator ends. Since the condition ignores the loop
                                // variables, a mismatch is hit on the first pass, before any
                                // yield.
                                break;
                            }
                            foreach (var result3 in result2){
                                System.Collections.Generic.IEnumerable<IMatchResult> result4;
                                bs = result3;
                                // FuncCall is matched once for each BackSlash1 result, starting
                                // from that result's state.
                                foreach (var result5 in FuncCallPropMatcher.MultiMatchCompound(castNode.FuncCall, bs, ctxt)){
                                    bs = result5;
                                    // This BackSlash2 test depends only on the node and the
                                    // pattern. A mismatch stops the whole enumeration on the first
                                    // pass, before anything is yielded.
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
                                        // Every Tail result is a full match. If FuncCall gives two
                                        // states and Tail gives three for each, while the optional
                                        // properties pass one state through, six states are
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
                    // Output shape: (PyPrimaryFuncCall _: ((@`_.Await` :W)&(@`_.BackSlash1`
                    // :A)&(@`_.FuncCall` :F)&(@`_.BackSlash2` :B)&(@`_.Tail` :T))). Each letter is
                    // replaced by the text its property matcher writes.
                    builder.Append("(");
                    builder.Append("PyPrimaryFuncCall _");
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
                    builder.Append("@`_.FuncCall` :");
                    FuncCallPropMatcher.GenerateMatchinePattern(builder);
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
