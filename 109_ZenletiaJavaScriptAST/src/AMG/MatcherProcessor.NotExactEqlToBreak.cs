/*
 * Tests whether a JavaScript AST node has a given node type and whether its child properties
 * satisfy nested matchers: several two-operand expression nodes, block statements and break
 * statements are handled here. Each matcher is built from child matchers passed to its
 * constructor, so a tree of matchers mirrors the shape of the nodes it accepts. Match gives one
 * yes-or-no answer by checking children one at a time. MultiMatchCompound instead runs a lazy
 * backtracking search that threads a binding state from one child to the next, left before right
 * or label before semicolon. GenerateMatchinePattern writes the same structure out as pattern
 * text, with each child matcher appending its own part into the shared builder.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.CodeDom.Compiler;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using JS = Zenletia.JavaScript.AST;


namespace Zenletia.JavaScript.AST.AMG
{
    using J = Zenletia.Common.AST;

    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        
        public partial class JSNotExactEqlMatcher : BaseTypeMatcher
        {
        
            /// <summary>
            /// Enumerates every way a JSNotExactEql node can match, as a lazy backtracking search.
            /// For each result the left matcher yields from the incoming state currBs, the right
            /// matcher is started from that result, and every right result is yielded. With two
            /// left results and three right results for each, six results come out in left-major
            /// order. A node of any other type yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSNotExactEql)
                {
                    var obj = (JSNotExactEql)compound;
                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(obj.Left, currentResult, ctxt))
                    {
                        // Resetting currentResult from the left result on each outer pass makes
                        // the right side start from that left binding, not from the last right
                        // result of the previous pass.
                        currentResult = LeftMatchResult;
                        foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(obj.Right, currentResult, ctxt))
                        {
                            currentResult = RightMatchResult;
                            yield
                            return currentResult;
                        }
                    }
                }
            }
        
        
            /// <summary>
            /// Writes this matcher as pattern text of the form "(JSNotExactEql _: ((@`_.Left`
            /// :L)&amp;(@`_.Right` :R)))", where L and R are the child patterns. Four opening and
            /// four closing parentheses are written around the children, so nested patterns stay
            /// balanced.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSNotExactEql _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                // The child appends into the same builder, so this call has to stay between the
                // Left label and its closing parenthesis.
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Accepts a JSInstanceOf node whose Left and Right children satisfy the two matchers given
        /// at construction. All three methods read that pair, and nothing here changes it after the
        /// constructor.
        /// </summary>
        public class JSInstanceOfMatcher : BaseTypeMatcher
        {
        
            /// <summary>
            /// Applied to the node's Left child, and consulted before the right matcher in every
            /// method.
            /// </summary>
            private IMatcher LeftPropMatcher;
        
        
            /// <summary>
            /// Applied to the node's Right child, and only reached once Left has succeeded.
            /// </summary>
            private IMatcher RightPropMatcher;
        
        
            public JSInstanceOfMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Single-answer match. It succeeds only when the node is a JSInstanceOf and both
            /// children match, with their results folded into a result that starts as success. When
            /// a child fails, that child's own failed result is returned unchanged, so whatever it
            /// carries reaches the caller, and Right is never tried after a failed Left. A node of
            /// another type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSInstanceOf)
                {
                    var obj = (JSInstanceOf)compound;
                    // Seeding with a success gives Combine a base to fold the child results into.
                    result = new MatchResult(true);
                    IMatchResult currentResult;
                    //Match LeftProp
                    currentResult = LeftPropMatcher.MatchCompound(obj.Left);
                    // Returning early here skips the right matcher entirely, so its cost and side
                    // effects only happen for nodes whose Left already matched.
                    if (!currentResult.Success)
                    {
                        return currentResult;
                    }
                    else result = result.Combine(currentResult);
                    //Match RightProp
                    currentResult = RightPropMatcher.MatchCompound(obj.Right);
                    if (!currentResult.Success)
                    {
                        return currentResult;
                    }
                    else result = result.Combine(currentResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
        
        
            /// <summary>
            /// Unlike Match, which checks each child on its own, this passes the state produced on
            /// Left into the right matcher. A binding made while matching Left can therefore
            /// constrain what Right may match, and every consistent pair is yielded lazily.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSInstanceOf)
                {
                    var obj = (JSInstanceOf)compound;
                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(obj.Left, currentResult, ctxt))
                    {
                        currentResult = LeftMatchResult;
                        foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(obj.Right, currentResult, ctxt))
                        {
                            currentResult = RightMatchResult;
                            yield
                            return currentResult;
                        }
                    }
                }
            }
        
        
            /// <summary>
            /// Produces "(JSInstanceOf _: ((@`_.Left` :L)&amp;(@`_.Right` :R)))". "_" stands for
            /// the node itself, the backquoted paths select its children, and "&amp;" joins the two
            /// child constraints.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSInstanceOf _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Same two-child matching as the other operator matchers in this file, but it only accepts
        /// JSIn nodes.
        /// </summary>
        public class JSInMatcher : BaseTypeMatcher
        {
        
            /// <summary>
            /// Checked against Left first; a failure there ends Match without evaluating Right.
            /// </summary>
            private IMatcher LeftPropMatcher;
        
        
            private IMatcher RightPropMatcher;
        
        
            public JSInMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for a non-JSIn node. For a JSIn node it returns either the
            /// first failing child result or the success seed combined with both child results.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSIn)
                {
                    var obj = (JSIn)compound;
                    result = new MatchResult(true);
                    IMatchResult currentResult;
                    //Match LeftProp
                    currentResult = LeftPropMatcher.MatchCompound(obj.Left);
                    if (!currentResult.Success)
                    {
                        return currentResult;
                    }
                    else result = result.Combine(currentResult);
                    //Match RightProp
                    currentResult = RightPropMatcher.MatchCompound(obj.Right);
                    if (!currentResult.Success)
                    {
                        return currentResult;
                    }
                    else result = result.Combine(currentResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
        
        
            /// <summary>
            /// Nested enumeration gives backtracking. If the right matcher yields nothing for one
            /// left result, the outer loop moves on to the next left result. Only when every left
            /// result is exhausted does the sequence end empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSIn)
                {
                    var obj = (JSIn)compound;
                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(obj.Left, currentResult, ctxt))
                    {
                        currentResult = LeftMatchResult;
                        foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(obj.Right, currentResult, ctxt))
                        {
                            currentResult = RightMatchResult;
                            yield
                            return currentResult;
                        }
                    }
                }
            }
        
        
            /// <summary>
            /// Emits "(JSIn _: ((@`_.Left` :L)&amp;(@`_.Right` :R)))". The child patterns appear in
            /// the same Left-then-Right order the matching methods use.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSIn _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches JSBitOr nodes by type and then by their Left and Right children, using the same
        /// structure as the other binary matchers here.
        /// </summary>
        public class JSBitOrMatcher : BaseTypeMatcher
        {
        
            /// <summary>
            /// Left-child matcher; for a JSBitOr this is the expression before the operator in the
            /// node's Left property.
            /// </summary>
            private IMatcher LeftPropMatcher;
        
        
            private IMatcher RightPropMatcher;
        
        
            public JSBitOrMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Both children must succeed for a success. For example, if Left succeeds and Right
            /// fails, the Right failure result is what the caller receives, and the Left result
            /// already combined is dropped.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSBitOr)
                {
                    var obj = (JSBitOr)compound;
                    result = new MatchResult(true);
                    IMatchResult currentResult;
                    //Match LeftProp
                    currentResult = LeftPropMatcher.MatchCompound(obj.Left);
                    if (!currentResult.Success)
                    {
                        return currentResult;
                    }
                    else result = result.Combine(currentResult);
                    //Match RightProp
                    currentResult = RightPropMatcher.MatchCompound(obj.Right);
                    if (!currentResult.Success)
                    {
                        return currentResult;
                    }
                    else result = result.Combine(currentResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
        
        
            /// <summary>
            /// Results are produced on demand. A caller that stops after the first result never
            /// drives the inner enumerators further, so later alternatives are not computed.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSBitOr)
                {
                    var obj = (JSBitOr)compound;
                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(obj.Left, currentResult, ctxt))
                    {
                        currentResult = LeftMatchResult;
                        foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(obj.Right, currentResult, ctxt))
                        {
                            currentResult = RightMatchResult;
                            yield
                            return currentResult;
                        }
                    }
                }
            }
        
        
            /// <summary>
            /// Emits "(JSBitOr _: ((@`_.Left` :L)&amp;(@`_.Right` :R)))". The node type name is
            /// written literally, so it must match the type tested in Match.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSBitOr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Type and child check for JSBitAnd nodes, with Left matched before Right in every method.
        /// </summary>
        public class JSBitAndMatcher : BaseTypeMatcher
        {
        
            private IMatcher LeftPropMatcher;
        
        
            private IMatcher RightPropMatcher;
        
        
            /// <summary>
            /// Stores the child matchers by reference; the same instances are used by Match,
            /// MultiMatchCompound and GenerateMatchinePattern.
            /// </summary>
            public JSBitAndMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Short-circuits in order: type test, then Left, then Right. A non-JSBitAnd node never
            /// reaches either child matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSBitAnd)
                {
                    var obj = (JSBitAnd)compound;
                    result = new MatchResult(true);
                    IMatchResult currentResult;
                    //Match LeftProp
                    currentResult = LeftPropMatcher.MatchCompound(obj.Left);
                    if (!currentResult.Success)
                    {
                        return currentResult;
                    }
                    else result = result.Combine(currentResult);
                    //Match RightProp
                    currentResult = RightPropMatcher.MatchCompound(obj.Right);
                    if (!currentResult.Success)
                    {
                        return currentResult;
                    }
                    else result = result.Combine(currentResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
        
        
            /// <summary>
            /// Each yielded result is a right-side result derived from one left-side result, which
            /// in turn was derived from currBs, so every answer carries state from both children.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSBitAnd)
                {
                    var obj = (JSBitAnd)compound;
                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(obj.Left, currentResult, ctxt))
                    {
                        currentResult = LeftMatchResult;
                        foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(obj.Right, currentResult, ctxt))
                        {
                            currentResult = RightMatchResult;
                            yield
                            return currentResult;
                        }
                    }
                }
            }
        
        
            /// <summary>
            /// Emits "(JSBitAnd _: ((@`_.Left` :L)&amp;(@`_.Right` :R)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSBitAnd _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Type and child check for JSBitXor nodes, built like the other binary operator matchers
        /// in this file.
        /// </summary>
        public class JSBitXorMatcher : BaseTypeMatcher
        {
        
            private IMatcher LeftPropMatcher;
        
        
            private IMatcher RightPropMatcher;
        
        
            public JSBitXorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// The combined result starts from a success and absorbs the Left result, then the
            /// Right result. A failure at either step is returned instead of the combination.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSBitXor)
                {
                    var obj = (JSBitXor)compound;
                    result = new MatchResult(true);
                    IMatchResult currentResult;
                    //Match LeftProp
                    currentResult = LeftPropMatcher.MatchCompound(obj.Left);
                    if (!currentResult.Success)
                    {
                        return currentResult;
                    }
                    else result = result.Combine(currentResult);
                    //Match RightProp
                    currentResult = RightPropMatcher.MatchCompound(obj.Right);
                    if (!currentResult.Success)
                    {
                        return currentResult;
                    }
                    else result = result.Combine(currentResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
        
        
            /// <summary>
            /// The right matcher is called again for each left result, so with n left results the
            /// right child is searched n times, once from each starting state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSBitXor)
                {
                    var obj = (JSBitXor)compound;
                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(obj.Left, currentResult, ctxt))
                    {
                        currentResult = LeftMatchResult;
                        foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(obj.Right, currentResult, ctxt))
                        {
                            currentResult = RightMatchResult;
                            yield
                            return currentResult;
                        }
                    }
                }
            }
        
        
            /// <summary>
            /// Emits "(JSBitXor _: ((@`_.Left` :L)&amp;(@`_.Right` :R)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSBitXor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches JSAnd nodes. Only the node type and the two child matchers are checked; this
        /// matcher does not evaluate the operator.
        /// </summary>
        public class JSAndMatcher : BaseTypeMatcher
        {
        
            private IMatcher LeftPropMatcher;
        
        
            private IMatcher RightPropMatcher;
        
        
            public JSAndMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// The type test comes first, so a JSOr or any other node fails here even if its
            /// children would match.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSAnd)
                {
                    var obj = (JSAnd)compound;
                    result = new MatchResult(true);
                    IMatchResult currentResult;
                    //Match LeftProp
                    currentResult = LeftPropMatcher.MatchCompound(obj.Left);
                    if (!currentResult.Success)
                    {
                        return currentResult;
                    }
                    else result = result.Combine(currentResult);
                    //Match RightProp
                    currentResult = RightPropMatcher.MatchCompound(obj.Right);
                    if (!currentResult.Success)
                    {
                        return currentResult;
                    }
                    else result = result.Combine(currentResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
        
        
            /// <summary>
            /// For a JSAnd node, yields every state reachable by matching Left from currBs and then
            /// Right from each Left state; otherwise yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSAnd)
                {
                    var obj = (JSAnd)compound;
                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(obj.Left, currentResult, ctxt))
                    {
                        currentResult = LeftMatchResult;
                        foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(obj.Right, currentResult, ctxt))
                        {
                            currentResult = RightMatchResult;
                            yield
                            return currentResult;
                        }
                    }
                }
            }
        
        
            /// <summary>
            /// Emits "(JSAnd _: ((@`_.Left` :L)&amp;(@`_.Right` :R)))". The "&amp;" written here
            /// joins the two child constraints.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSAnd _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches JSOr nodes by type and two child matchers; as with JSAnd, the node's operator is
        /// only identified through its type.
        /// </summary>
        public class JSOrMatcher : BaseTypeMatcher
        {
        
            private IMatcher LeftPropMatcher;
        
        
            private IMatcher RightPropMatcher;
        
        
            public JSOrMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Left is matched before Right, and the first failure is returned as is. A non-JSOr
            /// node gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSOr)
                {
                    var obj = (JSOr)compound;
                    result = new MatchResult(true);
                    IMatchResult currentResult;
                    //Match LeftProp
                    currentResult = LeftPropMatcher.MatchCompound(obj.Left);
                    if (!currentResult.Success)
                    {
                        return currentResult;
                    }
                    else result = result.Combine(currentResult);
                    //Match RightProp
                    currentResult = RightPropMatcher.MatchCompound(obj.Right);
                    if (!currentResult.Success)
                    {
                        return currentResult;
                    }
                    else result = result.Combine(currentResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
        
        
            /// <summary>
            /// Left-major backtracking over the two children, starting from currBs and yielding
            /// each full match as it is found.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSOr)
                {
                    var obj = (JSOr)compound;
                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(obj.Left, currentResult, ctxt))
                    {
                        currentResult = LeftMatchResult;
                        foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(obj.Right, currentResult, ctxt))
                        {
                            currentResult = RightMatchResult;
                            yield
                            return currentResult;
                        }
                    }
                }
            }
        
        
            /// <summary>
            /// Emits "(JSOr _: ((@`_.Left` :L)&amp;(@`_.Right` :R)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSOr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a JSBlock by handing its statement list to a sequence matcher, so one matcher
        /// covers the whole run of statements rather than one matcher per child.
        /// </summary>
        public class JSBlockMatcher : BaseTypeMatcher
        {
        
            /// <summary>
            /// Sequence matcher over JS.JSStat items, used for the block's Stats list.
            /// </summary>
            private ISeqMatcher<JS.JSStat> StatsPropMatcher;
        
        
            public JSBlockMatcher(ISeqMatcher<JS.JSStat> StatsPropMatcher)
            {
                this.StatsPropMatcher = StatsPropMatcher;
            }
            /// <summary>
            /// The sequence matcher is started at position 0 of obj.Stats. Its result decides the
            /// match, combined onto the success seed, and a failure is returned directly.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSBlock)
                {
                    var obj = (JSBlock)compound;
                    result = new MatchResult(true);
                    IMatchResult currentResult;
                    //Match StatsProp
                    currentResult = StatsPropMatcher.Match(0, obj.Stats);
                    if (!currentResult.Success)
                    {
                        return currentResult;
                    }
                    else result = result.Combine(currentResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
        
        
            /// <summary>
            /// Yields whatever the sequence matcher yields, starting at index 0 from currBs. A
            /// sequence matcher can split the statements in several ways, and each split surfaces
            /// here as a separate result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSBlock)
                {
                    var obj = (JSBlock)compound;
                    // Assigning currentResult before yielding it keeps the same shape as the other
                    // matchers; nothing reads it after this loop.
                    foreach (var StatsMatchResult in StatsPropMatcher.MultiMatch(0, obj.Stats, currentResult, ctxt))
                    {
                        currentResult = StatsMatchResult;
                        yield
                        return currentResult;
                    }
                }
            }
        
        
            /// <summary>
            /// Emits "(JSBlock _: ((@`_.Stats` :S)))", where S is the sequence pattern. There are
            /// three opening and three closing parentheses, because there is no second child.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSBlock _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Stats` :");
                StatsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class JSBreakMatcher : BaseTypeMatcher
        {
        
            /// <summary>
            /// Option matcher for the break's Label. Specified says whether the pattern expects a
            /// label at all, and Matcher holds the test applied to the label when it does.
            /// </summary>
            private OptionMatcher LabelPropMatcher;
        
        
            /// <summary>
            /// Option matcher for the Semicolon, read the same way as the label's.
            /// </summary>
            private OptionMatcher SemicolonPropMatcher;
        
        
            public JSBreakMatcher(OptionMatcher LabelPropMatcher, OptionMatcher SemicolonPropMatcher)
            {
                this.LabelPropMatcher = LabelPropMatcher;
                this.SemicolonPropMatcher = SemicolonPropMatcher;
            }
            /// <summary>
            /// Each optional property must agree with its option matcher before its value is
            /// tested. Both present means the label or semicolon is matched as an atom; both absent
            /// counts as success; any disagreement fails. For example, a break with no label
            /// checked against a pattern that specifies one returns MatchResult.Fail, and the
            /// semicolon is never looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSBreak)
                {
                    var obj = (JSBreak)compound;
                    result = new MatchResult(true);
                    IMatchResult currentResult;
                    //Match LabelProp
                    if (obj.Label.HasValue && LabelPropMatcher.Specified)
                    {
                        // Label.Value is only read here, after HasValue has been confirmed.
                        currentResult = LabelPropMatcher.Matcher.MatchAtom(obj.Label.Value);
                    }
                    else if (!obj.Label.HasValue && !LabelPropMatcher.Specified)
                    {
                        // A missing label with an unspecified label matcher is a match that adds
                        // nothing to combine.
                        currentResult = new MatchResult(true);
                    }
                    else currentResult = MatchResult.Fail;
                    // A label failure returns before the semicolon is checked, so a semicolon
                    // mismatch never hides it.
                    if (!currentResult.Success)
                    {
                        return currentResult;
                    }
                    else result = result.Combine(currentResult);
                    //Match SemicolonProp
                    if (obj.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                    {
                        // Same agreement rule as the label, now applied to the Semicolon property.
                        currentResult = SemicolonPropMatcher.Matcher.MatchAtom(obj.Semicolon.Value);
                    }
                    else if (!obj.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                    {
                        currentResult = new MatchResult(true);
                    }
                    else currentResult = MatchResult.Fail;
                    // Reaching the combine below means both optional parts agreed and matched, so
                    // the returned result folds in both.
                    if (!currentResult.Success)
                    {
                        return currentResult;
                    }
                    else result = result.Combine(currentResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
        
        
            /// <summary>
            /// Backtracking version of Match, threading state from Label into Semicolon. When a
            /// property is absent on both sides, a one-element sequence holding the current state
            /// stands in for a match, so the nested loops run unchanged. When the presence of a
            /// property disagrees with its option matcher, yield break ends the whole sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSBreak)
                {
                    var obj = (JSBreak)compound;
                    IEnumerable<IMatchResult> LabelpropMatchResult;
                    // Choosing the Label sequence: atom multi-match when both are present, the
                    // unchanged state when both are absent, and no results at all on a mismatch. A
                    // labelled break checked against a pattern with no label therefore yields
                    // nothing.
                    if (obj.Label.HasValue && LabelPropMatcher.Specified)
                        LabelpropMatchResult = LabelPropMatcher.Matcher.MultiMatchAtom(obj.Label.Value, currentResult, ctxt);
                    else if (!obj.Label.HasValue && !LabelPropMatcher.Specified)
                        LabelpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                    else
                        yield break;
                    foreach (var LabelMatchResult in LabelpropMatchResult)
                    {
                        currentResult = LabelMatchResult;
                        IEnumerable<IMatchResult> SemicolonpropMatchResult;
                        // The Semicolon presence test does not depend on the label result, so a
                        // mismatch here would happen on the first pass of the outer loop. Ending
                        // the sequence with yield break therefore loses no result that a later
                        // label result could have produced.
                        if (obj.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                            SemicolonpropMatchResult = SemicolonPropMatcher.Matcher.MultiMatchAtom(obj.Semicolon.Value, currentResult, ctxt);
                        else if (!obj.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                            SemicolonpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                        else
                            yield break;
                        // Each Semicolon result builds on one Label result, so the yielded states
                        // carry bindings from both optional properties.
                        foreach (var SemicolonMatchResult in SemicolonpropMatchResult)
                        {
                            currentResult = SemicolonMatchResult;
                            yield
                            return currentResult;
                        }
                    }
                }
            }
        }
    }
}
