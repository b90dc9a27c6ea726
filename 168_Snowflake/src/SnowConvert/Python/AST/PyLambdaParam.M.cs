/*
 * Matches PyLambdaParam nodes property by property: an optional BackSlash1 value, the Name atom,
 * then an optional BackSlash2 value. Each optional value follows a presence rule. When the node
 * has the value and the pattern specifies it, the value goes to the inner matcher. When both lack
 * it, that property succeeds. Any other mix fails. Match checks the properties in this order and
 * stops at the first failure. MultiMatchCompound nests the same three steps, threading each
 * binding state into the next. GenerateMatchinePattern renders all three constraints joined by &.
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
            public partial class PyLambdaParamMatcher: BaseTypeMatcher
            {
                /// <summary>
                /// BackSlash1 and BackSlash2 are optional node values, so their matchers are
                /// OptionMatchers. The Specified flag says whether the pattern expects a value, and
                /// the Matcher member checks it. Name is matched by a plain matcher.
                /// </summary>
                private OptionMatcher BackSlash1PropMatcher;
                private IMatcher NamePropMatcher;
                private OptionMatcher BackSlash2PropMatcher;
                public PyLambdaParamMatcher(OptionMatcher BackSlash1PropMatcher, IMatcher NamePropMatcher, OptionMatcher BackSlash2PropMatcher)
                {
                    this.BackSlash1PropMatcher = BackSlash1PropMatcher;
                    this.NamePropMatcher = NamePropMatcher;
                    this.BackSlash2PropMatcher = BackSlash2PropMatcher;
                }
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult matchResult;
                    // A node of any other type skips all three checks and fails.
                    if ((compound is Snowflake.SnowConvert.Python.AST.PyLambdaParam)) {
                        IMatchResult curResult;
                        Snowflake.SnowConvert.Python.AST.PyLambdaParam castNode = ((Snowflake.SnowConvert.Python.AST.PyLambdaParam)(compound));
                        matchResult = new MatchResult(true);
                        // Presence must agree. For example, a pattern that specifies BackSlash1
                        // fails against a node without one. A node with BackSlash1 also fails
                        // against a pattern that leaves it unspecified.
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
                        // A failure at any property returns at once, so later properties are not
                        // checked.
                        if ((curResult.Success == false)) {
                            return curResult;
                        }
                        matchResult = matchResult.Combine(curResult);
                        // Name is matched as an atom, not a compound, and is not optional.
                        curResult = NamePropMatcher.MatchAtom(castNode.Name);
                        if ((curResult.Success == false)) {
                            return curResult;
                        }
                        matchResult = matchResult.Combine(curResult);
                        // The same presence rule applies to the trailing BackSlash2.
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
                    if ((compound is Snowflake.SnowConvert.Python.AST.PyLambdaParam)) {
                        Snowflake.SnowConvert.Python.AST.PyLambdaParam castNode = ((Snowflake.SnowConvert.Python.AST.PyLambdaParam)(compound));
                        System.Collections.Generic.IEnumerable<IMatchResult> result0;
                        // A BackSlash1 presence mismatch ends the iteration before any property is
                        // matched, so nothing is yielded.
                        if (((castNode.BackSlash1.HasValue == true) 
                                    && (BackSlash1PropMatcher.Specified == true))) {
                            result0 = BackSlash1PropMatcher.Matcher.MultiMatchAtom(castNode.BackSlash1.Value, bs, ctxt);
                        }
                        else if (((castNode.BackSlash1.HasValue == false) 
                                    && (BackSlash1PropMatcher.Specified == false))) {
                            // When both lack the value, the current state passes through as a
                            // one-element sequence, so the loop below runs exactly once.
                            result0 = MatchResult.SingleElementSequence(bs);
                        }
                        else {
                            yield break;
                        }
                        foreach (var result1 in result0){
                            bs = result1;
                            // Name is matched once for each BackSlash1 result, starting from that
                            // result's state.
                            foreach (var result2 in NamePropMatcher.MultiMatchAtom(castNode.Name, bs, ctxt)){
                                bs = result2;
                                System.Collections.Generic.IEnumerable<IMatchResult> result3;
                                // This check depends only on the node and the pattern, not on the
                                // loops. So a BackSlash2 mismatch stops the whole enumeration on
                                // the first pass, before anything is yielded.
                                if (((castNode.BackSlash2.HasValue == true) 
                                            && (BackSlash2PropMatcher.Specified == true))) {
                                    result3 = BackSlash2PropMatcher.Matcher.MultiMatchAtom(castNode.BackSlash2.Value, bs, ctxt);
                                }
                                else if (((castNode.BackSlash2.HasValue == false) 
                                            && (BackSlash2PropMatcher.Specified == false))) {
                                    result3 = MatchResult.SingleElementSequence(bs);
                                }
                                else {
                                    yield break;
                                }
                                // Each yielded state has been built through all three properties
                                // in order.
                                foreach (var result4 in result3){
                                    bs = result4;
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    // Output shape: (PyLambdaParam _: ((@`_.BackSlash1` :A)&(@`_.Name`
                    // :N)&(@`_.BackSlash2` :B))). Each option matcher is asked to write its part
                    // whether or not it is Specified.
                    builder.Append("(");
                    builder.Append("PyLambdaParam _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.BackSlash1` :");
                    BackSlash1PropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Name` :");
                    NamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.BackSlash2` :");
                    BackSlash2PropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
    }
}
