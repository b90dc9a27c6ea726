/*
 * Matchers for binary JavaScript AST nodes (shifts, comparisons and equality tests) check a
 * compound's runtime type and then hand its Left and Right operands to two child matchers given at
 * construction. Match gives a single result: it stops at the first failing operand and returns
 * that child's result, otherwise it merges both successes into one. MultiMatchCompound is a lazy
 * generator that feeds the incoming result through the left matcher and then, for each left
 * alternative, through the right matcher, yielding every pairing. GenerateMatchinePattern writes
 * the same structure as text, placing each child's pattern under a "@`_.Left`" or "@`_.Right`"
 * label joined by "&".
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;
using System.Linq;

namespace Zenletia.JavaScript.AST.AMG
{
    [ExcludeFromCodeCoverage]
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    { 
        // ###### auto generated mathers ##################### //
        
        public partial class JSLeftShiftMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Writes a parenthesised pattern that names the JSLeftShift node "_" and requires both
            /// labelled operand patterns. Each child matcher appends its own text into the same
            /// builder at the point where it is called, so nothing is returned and the builder ends
            /// up holding the whole nested pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSLeftShift _");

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
        /// Matches JSRightShift nodes; the two child matchers are fixed at construction and reused
        /// by all three operations below.
        /// </summary>
        public class JSRightShiftMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the node's Left operand in every operation. It can be any IMatcher,
            /// including another binary matcher, so patterns can nest to any depth.
            /// </summary>
            IMatcher LeftPropMatcher;
            /// <summary>
            /// Applied to the node's Right operand, and always after LeftPropMatcher.
            /// </summary>
            IMatcher RightPropMatcher;

            /// <summary>
            /// Argument order matters: the first matcher is paired with Left and the second with
            /// Right for the life of the object.
            /// </summary>
            public JSRightShiftMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            /// <summary>
            /// A compound that is not a JSRightShift gets MatchResult.Fail without either child
            /// matcher being called. This includes null, because an is test is false for null.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is JSRightShift)
                {
                    JSRightShift  realcompound = (JSRightShift )compound;
                    // Starts the accumulator as a success so that each operand's result can be
                    // merged into it with Combine.
                    IMatchResult result = new MatchResult(true);

                    // Try to match all the Properties

                    var LeftPropResult = LeftPropMatcher.MatchCompound(realcompound.Left);
                    // The left operand is tested first; if it fails, its own result is returned as
                    // is and the right matcher never runs.
                    if (!LeftPropResult.Success) 
                        return LeftPropResult;
                    // Only successful operand results reach Combine, so the accumulator never
                    // takes in a failure.
                    result = result.Combine(LeftPropResult);
                    var RightPropResult = RightPropMatcher.MatchCompound(realcompound.Right);
                    if (!RightPropResult.Success) 
                        return RightPropResult;
                    result = result.Combine(RightPropResult);

                    // Reached only when both operands succeeded; the value is the initial success
                    // combined with the left result and then the right result.
                    return result;
                }

                // A type mismatch returns the shared Fail value, while an operand failure returns
                // the child's own result, so callers can get either kind of failure.
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// This is an iterator method, so nothing runs until the caller enumerates it, and a
            /// compound of another type yields nothing rather than a failure. currBs is the result
            /// built up so far by enclosing matchers, and ctxt is passed unchanged to both
            /// children.
            /// </summary>
            public override IEnumerable<IMatchResult>  MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;

                if (compound is JSRightShift)
                {
                    JSRightShift  realcompound = (JSRightShift )compound;

                    // Try to match all the Properties
                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(realcompound.Left, currentResult, ctxt))
                    {
                        // Each left alternative becomes the starting result for the right operand,
                        // so right matching builds on what the left side produced.
                        currentResult = LeftMatchResult;
                    // A new right enumeration starts for each left alternative. Its arguments are
                    // evaluated when the call is made, so reassigning currentResult inside the
                    // inner loop does not change the starting result it received. For example, 2
                    // left results that each allow 3 right results give 6 yields, with all three
                    // for the first left result coming before any for the second.
                    foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(realcompound.Right, currentResult, ctxt))
                    {
                        currentResult = RightMatchResult;

                        // Each yielded value covers a complete match of both operands. If either
                        // child yields nothing for an alternative, that alternative adds nothing
                        // to the output.
                        yield return currentResult;
                    }
                    }
                }
            }
            
            /// <summary>
            /// With child patterns P and Q this builds "(JSRightShift _: ((@`_.Left`
            /// :P)&amp;(@`_.Right` :Q)))". The four opening parentheses are closed in reverse
            /// order, so the appends must stay paired around the child calls.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSRightShift _");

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
        /// Uses the same operand scheme as the other binary matchers, applied to
        /// JSUnsignedRightShift nodes.
        /// </summary>
        public class JSUnsignedRightShiftMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Receives the Left operand of a matched node; it is never replaced after
            /// construction.
            /// </summary>
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;

            /// <summary>
            /// Binds the first argument to Left and the second to Right; swapping them would test
            /// each pattern against the other operand.
            /// </summary>
            public JSUnsignedRightShiftMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            /// <summary>
            /// The type test comes before any operand work, so a compound of another type costs
            /// only that check.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is JSUnsignedRightShift)
                {
                    JSUnsignedRightShift  realcompound = (JSUnsignedRightShift )compound;
                    IMatchResult result = new MatchResult(true);

                    // Try to match all the Properties

                    var LeftPropResult = LeftPropMatcher.MatchCompound(realcompound.Left);
                    // If Left fails, the caller gets that failure and Right is never evaluated. If
                    // Left succeeds but Right fails, the left success already merged into result
                    // is dropped and Right's failure is returned instead.
                    if (!LeftPropResult.Success) 
                        return LeftPropResult;
                    result = result.Combine(LeftPropResult);
                    var RightPropResult = RightPropMatcher.MatchCompound(realcompound.Right);
                    if (!RightPropResult.Success) 
                        return RightPropResult;
                    // Left is merged before Right, so the combined value always reflects operands
                    // in source order.
                    result = result.Combine(RightPropResult);

                    return result;
                }

                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Unlike Match, failures here are silent: an operand that cannot match simply makes
            /// its loop body run zero times.
            /// </summary>
            public override IEnumerable<IMatchResult>  MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;

                if (compound is JSUnsignedRightShift)
                {
                    JSUnsignedRightShift  realcompound = (JSUnsignedRightShift )compound;

                    // Try to match all the Properties
                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(realcompound.Left, currentResult, ctxt))
                    {
                        // Reassigning the shared local is safe because the next outer iteration
                        // overwrites it again before the inner matcher is called.
                        currentResult = LeftMatchResult;
                    foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(realcompound.Right, currentResult, ctxt))
                    {
                        currentResult = RightMatchResult;

                        yield return currentResult;
                    }
                    }
                }
            }
            
            /// <summary>
            /// Emits the "JSUnsignedRightShift" type name; every other part of the text matches the
            /// sibling matchers, so a change to the shared layout must be repeated in each of them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSUnsignedRightShift _");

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
        /// Matches JSGt nodes by type and then checks both operands with the stored child matchers.
        /// </summary>
        public class JSGtMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Receives the Left operand of each JSGt this matcher accepts.
            /// </summary>
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;

            /// <summary>
            /// Keeps both child matchers exactly as passed, for later use by Match,
            /// MultiMatchCompound and GenerateMatchinePattern.
            /// </summary>
            public JSGtMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            /// <summary>
            /// A JSGt whose operands both satisfy their matchers succeeds; the same operands inside
            /// a node of another type fail at the type check.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is JSGt)
                {
                    JSGt  realcompound = (JSGt )compound;
                    IMatchResult result = new MatchResult(true);

                    // Try to match all the Properties

                    var LeftPropResult = LeftPropMatcher.MatchCompound(realcompound.Left);
                    // Short-circuits so the right operand is not examined once the overall match
                    // can no longer succeed.
                    if (!LeftPropResult.Success) 
                        return LeftPropResult;
                    result = result.Combine(LeftPropResult);
                    var RightPropResult = RightPropMatcher.MatchCompound(realcompound.Right);
                    if (!RightPropResult.Success) 
                        return RightPropResult;
                    result = result.Combine(RightPropResult);

                    return result;
                }

                // Returned only for a type mismatch; it is the single fixed failure value rather
                // than a new result.
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// The incoming currBs is where enumeration starts, so anything earlier matchers
            /// recorded flows into both operand matchers in turn.
            /// </summary>
            public override IEnumerable<IMatchResult>  MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;

                if (compound is JSGt)
                {
                    JSGt  realcompound = (JSGt )compound;

                    // Try to match all the Properties
                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(realcompound.Left, currentResult, ctxt))
                    {
                        // The left matcher may yield several results, and each one is tried in
                        // turn as the starting point for the right operand.
                        currentResult = LeftMatchResult;
                    foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(realcompound.Right, currentResult, ctxt))
                    {
                        currentResult = RightMatchResult;

                        // Yielding inside the inner loop hands results back one at a time, so a
                        // caller that stops after the first match never runs the remaining
                        // alternatives.
                        yield return currentResult;
                    }
                    }
                }
            }
            
            /// <summary>
            /// Appends "(JSGt _: (" and then the two labelled operand patterns joined by "&amp;",
            /// and closes both open groups at the end.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSGt _");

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
        /// Matches JSGtEq nodes and follows the same Left-then-Right order as the other binary
        /// matchers.
        /// </summary>
        public class JSGtEqMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied only to a JSGtEq node's Left operand.
            /// </summary>
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;

            /// <summary>
            /// The constructor stores its arguments without any other work.
            /// </summary>
            public JSGtEqMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            /// <summary>
            /// Results from the child matchers are combined only after the JSGtEq type check has
            /// passed.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is JSGtEq)
                {
                    JSGtEq  realcompound = (JSGtEq )compound;
                    IMatchResult result = new MatchResult(true);

                    // Try to match all the Properties

                    var LeftPropResult = LeftPropMatcher.MatchCompound(realcompound.Left);
                    // A failing left result ends the match immediately with that result.
                    if (!LeftPropResult.Success) 
                        return LeftPropResult;
                    result = result.Combine(LeftPropResult);
                    var RightPropResult = RightPropMatcher.MatchCompound(realcompound.Right);
                    if (!RightPropResult.Success) 
                        return RightPropResult;
                    // At this point both operands have succeeded, and result holds the initial
                    // success merged with both child results.
                    result = result.Combine(RightPropResult);

                    return result;
                }

                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Enumerates every way the two operands can match together, starting from currBs; if
            /// the node is not a JSGtEq the sequence is empty.
            /// </summary>
            public override IEnumerable<IMatchResult>  MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;

                if (compound is JSGtEq)
                {
                    JSGtEq  realcompound = (JSGtEq )compound;

                    // Try to match all the Properties
                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(realcompound.Left, currentResult, ctxt))
                    {
                        // Nesting the right loop inside the left loop means right matching always
                        // starts from a particular left outcome, never from the original currBs
                        // alone.
                        currentResult = LeftMatchResult;
                    foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(realcompound.Right, currentResult, ctxt))
                    {
                        currentResult = RightMatchResult;

                        // The count of yields equals the sum, over left alternatives, of the right
                        // alternatives each one allows; for example 1 and 4 alternatives give 5.
                        yield return currentResult;
                    }
                    }
                }
            }
            
            /// <summary>
            /// The node type name goes into the pattern literally, and the child patterns are
            /// written recursively into the same builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSGtEq _");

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
        /// Matches JSLt nodes by checking Left and then Right with their dedicated matchers.
        /// </summary>
        public class JSLtMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Receives the Left operand of a JSLt.
            /// </summary>
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;

            /// <summary>
            /// The two child matchers fix what the operands must look like for the whole lifetime
            /// of this matcher.
            /// </summary>
            public JSLtMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            /// <summary>
            /// Null and non-JSLt compounds both fall through to the Fail return.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is JSLt)
                {
                    JSLt  realcompound = (JSLt )compound;
                    IMatchResult result = new MatchResult(true);

                    // Try to match all the Properties

                    var LeftPropResult = LeftPropMatcher.MatchCompound(realcompound.Left);
                    // Returning here keeps Combine from ever seeing a failed operand.
                    if (!LeftPropResult.Success) 
                        return LeftPropResult;
                    result = result.Combine(LeftPropResult);
                    var RightPropResult = RightPropMatcher.MatchCompound(realcompound.Right);
                    if (!RightPropResult.Success) 
                        return RightPropResult;
                    result = result.Combine(RightPropResult);

                    // Returns the merged success only after both operands have passed.
                    return result;
                }

                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Lazy enumeration: matching work happens only as the caller pulls each result.
            /// </summary>
            public override IEnumerable<IMatchResult>  MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;

                if (compound is JSLt)
                {
                    JSLt  realcompound = (JSLt )compound;

                    // Try to match all the Properties
                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(realcompound.Left, currentResult, ctxt))
                    {
                        // The current left alternative becomes the running result that the right
                        // matcher extends.
                        currentResult = LeftMatchResult;
                    foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(realcompound.Right, currentResult, ctxt))
                    {
                        currentResult = RightMatchResult;

                        // Every yielded result includes contributions from both operands, built on
                        // top of currBs.
                        yield return currentResult;
                    }
                    }
                }
            }
            
            /// <summary>
            /// Produces the same nested shape as the other binary matchers, labelled with the JSLt
            /// node type.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSLt _");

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
        /// Matches JSLtEq nodes; success requires the type check and both operand matchers to pass.
        /// </summary>
        public class JSLtEqMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied first, to the Left operand.
            /// </summary>
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;

            /// <summary>
            /// Pairs the first argument with Left and the second with Right.
            /// </summary>
            public JSLtEqMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            /// <summary>
            /// The first check separates JSLtEq from every other compound type, including the
            /// closely related JSLt.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is JSLtEq)
                {
                    JSLtEq  realcompound = (JSLtEq )compound;
                    IMatchResult result = new MatchResult(true);

                    // Try to match all the Properties

                    var LeftPropResult = LeftPropMatcher.MatchCompound(realcompound.Left);
                    // The order matters: the right matcher runs only if the left one succeeded.
                    if (!LeftPropResult.Success) 
                        return LeftPropResult;
                    result = result.Combine(LeftPropResult);
                    var RightPropResult = RightPropMatcher.MatchCompound(realcompound.Right);
                    if (!RightPropResult.Success) 
                        return RightPropResult;
                    result = result.Combine(RightPropResult);

                    return result;
                }

                // Fail is the single result for any compound that is not a JSLtEq.
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Yields zero or more complete matches; an empty sequence means no match for this node
            /// under currBs.
            /// </summary>
            public override IEnumerable<IMatchResult>  MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;

                if (compound is JSLtEq)
                {
                    JSLtEq  realcompound = (JSLtEq )compound;

                    // Try to match all the Properties
                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(realcompound.Left, currentResult, ctxt))
                    {
                        // Overwrites the running result with the current left alternative before
                        // the right operand is tried.
                        currentResult = LeftMatchResult;
                    foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(realcompound.Right, currentResult, ctxt))
                    {
                        currentResult = RightMatchResult;

                        // Results are handed out in left-major order, each one a full pairing of
                        // left and right.
                        yield return currentResult;
                    }
                    }
                }
            }
            
            /// <summary>
            /// For child patterns P and Q the output is "(JSLtEq _: ((@`_.Left` :P)&amp;(@`_.Right`
            /// :Q)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSLtEq _");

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
        /// Matches JSEql nodes with the standard two-operand scheme.
        /// </summary>
        public class JSEqlMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Receives the Left operand of a JSEql.
            /// </summary>
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;

            /// <summary>
            /// Stores the operand matchers for every later call.
            /// </summary>
            public JSEqlMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            /// <summary>
            /// Tests the node type first and then both operands, stopping at the first failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is JSEql)
                {
                    JSEql  realcompound = (JSEql )compound;
                    IMatchResult result = new MatchResult(true);

                    // Try to match all the Properties

                    var LeftPropResult = LeftPropMatcher.MatchCompound(realcompound.Left);
                    // Returns the child's failure directly, so the caller sees it instead of
                    // MatchResult.Fail.
                    if (!LeftPropResult.Success) 
                        return LeftPropResult;
                    result = result.Combine(LeftPropResult);
                    var RightPropResult = RightPropMatcher.MatchCompound(realcompound.Right);
                    if (!RightPropResult.Success) 
                        return RightPropResult;
                    result = result.Combine(RightPropResult);

                    // Success means the node is a JSEql and both operands matched.
                    return result;
                }

                return MatchResult.Fail;
            }
            
            /// <summary>
            /// A generator over all operand pairings, starting from the result passed in as currBs.
            /// </summary>
            public override IEnumerable<IMatchResult>  MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;

                if (compound is JSEql)
                {
                    JSEql  realcompound = (JSEql )compound;

                    // Try to match all the Properties
                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(realcompound.Left, currentResult, ctxt))
                    {
                        // Each left outcome in turn becomes the starting point for right matching.
                        currentResult = LeftMatchResult;
                    foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(realcompound.Right, currentResult, ctxt))
                    {
                        currentResult = RightMatchResult;

                        // If the right matcher yields nothing for a left outcome, the loop moves
                        // on to the next left outcome without yielding.
                        yield return currentResult;
                    }
                    }
                }
            }
            
            /// <summary>
            /// Writes the JSEql type name and the two labelled operand patterns inside balanced
            /// parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSEql _");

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
        /// Matches JSNotEql nodes using the shared Left-then-Right procedure.
        /// </summary>
        public class JSNotEqlMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the Left operand of a JSNotEql.
            /// </summary>
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;

            /// <summary>
            /// The arguments become the Left and Right matchers in that order.
            /// </summary>
            public JSNotEqlMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            /// <summary>
            /// Only a JSNotEql compound reaches the operand checks; anything else fails at once.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is JSNotEql)
                {
                    JSNotEql  realcompound = (JSNotEql )compound;
                    IMatchResult result = new MatchResult(true);

                    // Try to match all the Properties

                    var LeftPropResult = LeftPropMatcher.MatchCompound(realcompound.Left);
                    // Stops at the first failing operand and passes on that operand's result.
                    if (!LeftPropResult.Success) 
                        return LeftPropResult;
                    result = result.Combine(LeftPropResult);
                    var RightPropResult = RightPropMatcher.MatchCompound(realcompound.Right);
                    if (!RightPropResult.Success) 
                        return RightPropResult;
                    // Merges the right result only after the left one has already been merged.
                    result = result.Combine(RightPropResult);

                    return result;
                }

                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Gives every successful pairing of the two operands, or nothing if the type test
            /// fails.
            /// </summary>
            public override IEnumerable<IMatchResult>  MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;

                if (compound is JSNotEql)
                {
                    JSNotEql  realcompound = (JSNotEql )compound;

                    // Try to match all the Properties
                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(realcompound.Left, currentResult, ctxt))
                    {
                        // The running result now reflects the chosen left alternative.
                        currentResult = LeftMatchResult;
                    foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(realcompound.Right, currentResult, ctxt))
                    {
                        currentResult = RightMatchResult;

                        // Each yield carries both operands' contributions on top of currBs.
                        yield return currentResult;
                    }
                    }
                }
            }
            
            /// <summary>
            /// Pattern text names JSNotEql and nests the Left and Right child patterns joined by
            /// "&amp;".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSNotEql _");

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
        /// Matches JSExactEql nodes with the same two-operand scheme.
        /// </summary>
        public class JSExactEqlMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to a JSExactEql's Left operand.
            /// </summary>
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;

            /// <summary>
            /// Stores the child matchers as given, first for Left and second for Right.
            /// </summary>
            public JSExactEqlMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            /// <summary>
            /// Accepts only JSExactEql, so a JSEql or JSNotExactEql with the same operands still
            /// returns Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is JSExactEql)
                {
                    JSExactEql  realcompound = (JSExactEql )compound;
                    IMatchResult result = new MatchResult(true);

                    // Try to match all the Properties

                    var LeftPropResult = LeftPropMatcher.MatchCompound(realcompound.Left);
                    // Left is checked before Right; a failing left operand ends the match here.
                    if (!LeftPropResult.Success) 
                        return LeftPropResult;
                    result = result.Combine(LeftPropResult);
                    var RightPropResult = RightPropMatcher.MatchCompound(realcompound.Right);
                    if (!RightPropResult.Success) 
                        return RightPropResult;
                    result = result.Combine(RightPropResult);

                    // Returned after both operand results have been merged into the initial
                    // success.
                    return result;
                }

                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Starts from currBs and enumerates each left-then-right pairing that matches.
            /// </summary>
            public override IEnumerable<IMatchResult>  MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;

                if (compound is JSExactEql)
                {
                    JSExactEql  realcompound = (JSExactEql )compound;

                    // Try to match all the Properties
                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(realcompound.Left, currentResult, ctxt))
                    {
                        // The chosen left alternative becomes the running result for the nested
                        // right search.
                        currentResult = LeftMatchResult;
                    foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(realcompound.Right, currentResult, ctxt))
                    {
                        currentResult = RightMatchResult;

                        // Each yielded value is one complete match; stopping enumeration early
                        // skips the rest.
                        yield return currentResult;
                    }
                    }
                }
            }
            
            /// <summary>
            /// Emits the JSExactEql variant of the shared pattern layout.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSExactEql _");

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

        public partial class JSNotExactEqlMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Match below applies these to a JSNotExactEql node's Left and Right operands.
            /// </summary>
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;

            /// <summary>
            /// The first argument is paired with Left and the second with Right.
            /// </summary>
            public JSNotExactEqlMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            /// <summary>
            /// Applies the same rule as the other matchers: type check first, then Left, then
            /// Right, returning the first failing child result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is JSNotExactEql)
                {
                    JSNotExactEql  realcompound = (JSNotExactEql )compound;
                    IMatchResult result = new MatchResult(true);

                    // Try to match all the Properties

                    var LeftPropResult = LeftPropMatcher.MatchCompound(realcompound.Left);
                    // Right is not examined if Left has already failed.
                    if (!LeftPropResult.Success) 
                        return LeftPropResult;
                    result = result.Combine(LeftPropResult);
                    var RightPropResult = RightPropMatcher.MatchCompound(realcompound.Right);
                    if (!RightPropResult.Success) 
                        return RightPropResult;
                    result = result.Combine(RightPropResult);

                    // Both operands succeeded, so the merged result is returned.
                    return result;
                }

                // A compound of any type other than JSNotExactEql, or null, fails here.
                return MatchResult.Fail;
            }
        }
    }
}
