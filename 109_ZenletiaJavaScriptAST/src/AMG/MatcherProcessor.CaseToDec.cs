/*
 * Matches JavaScript AST nodes (case clauses, template literals, this, throw, try/catch/finally,
 * typeof, increments and decrements) against patterns built from nested matchers, and prints each
 * pattern as text. Each type matcher is built with one sub-matcher per node property. Match checks
 * the node's runtime type, runs those sub-matchers in a fixed order and merges their results,
 * stopping at the first failure. MultiMatchCompound instead enumerates every combination of
 * sub-matcher results lazily, passing each partial result into the next property's matcher.
 * Optional properties pass only when the node value and the OptionMatcher agree on being present
 * or absent.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Zenletia.JavaScript.AST.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        #region JSCase

        /// <summary>
        /// Defines the patterns and methods used to pattern match JSCase AST nodes
        /// </summary>
        public partial class JSCaseMatcher : BaseTypeMatcher
        {
            #region Match operations
            /// <summary>
            /// Writes this matcher's pattern for the Expr property of a case node, wrapping
            /// whatever text ExprPropMatcher writes for itself; with a sub-pattern "E" the output
            /// is "(JSCase _: ((@`_.Expr` :E)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSCase _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                // The sub-matcher appends straight into the same builder, so nested patterns come
                // out as one string with no separator after the colon.
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closing parentheses pair with the "(" after ": " and the outermost
                // "(", so the brackets stay balanced whatever the sub-pattern writes.
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        #endregion

        #region JSDefaultCase

        /// <summary>
        /// Defines the patterns and methods used to pattern match JSDefaultCase AST nodes
        /// </summary>
        public class JSDefaultCaseMatcher : BaseTypeMatcher
        {
            #region Matcher
            /// <summary>
            /// A default case has no properties to check, so this matcher needs no sub-matchers and
            /// its success depends only on the node's type.
            /// </summary>
            public JSDefaultCaseMatcher()
            {
            }
            #endregion

            #region Match operations
            /// <summary>
            /// Succeeds for any JSDefaultCase node and fails for every other node type; the success
            /// result carries no data from properties.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is JSDefaultCase)
                {
                    var n = (JSDefaultCase)compound;
                    return new MatchResult(true);
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields the incoming result unchanged, exactly once, when the node is a
            /// JSDefaultCase; nothing is added because there are no properties to match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is JSDefaultCase)
                {
                    var n = (JSDefaultCase)compound;
                    yield return currentResult;
                }
                else
                {
                    // An empty sequence tells the caller this branch of the match produced no
                    // results.
                    yield break;
                }
            }
            /// <summary>
            /// With no properties the pattern is only the type name and a placeholder, giving
            /// "(JSDefaultCase _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSDefaultCase _");
                builder.Append(")");
            }
            #endregion
        }
        #endregion

        #region JSTemplateLiteral

        /// <summary>
        /// Defines the patterns and methods used to pattern match JSTemplateLiteral AST nodes
        /// </summary>
        public class JSTemplateLiteralMatcher : BaseTypeMatcher
        {
            #region Matcher

            /// <summary>
            /// Takes a sequence matcher for Content because a template literal holds a list of
            /// interpolated parts rather than a single child.
            /// </summary>
            public JSTemplateLiteralMatcher(ISeqMatcher<JSInterpolatedContent> ContentPropMatcher)
            {
                this.ContentPropMatcher = ContentPropMatcher;
            }
            #endregion

            #region Properties matchers
            /// <summary>
            /// Matches the whole Content list of the node; set once by the constructor.
            /// </summary>
            ISeqMatcher<JSInterpolatedContent> ContentPropMatcher;
            #endregion

            #region Match operations
            /// <summary>
            /// Succeeds only when the node is a JSTemplateLiteral and its Content sequence matches;
            /// the sequence result is merged into a fresh success result.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is JSTemplateLiteral)
                {
                    var n = (JSTemplateLiteral)compound;
                    var psResult = new MatchResult(true);
                    IMatchResult nestedResult;
                    // The sequence matcher is called with 0 and the node's whole Content sequence.
                    nestedResult = this.ContentPropMatcher.Match(0, n.Content);
                    // On failure the nested result itself is returned rather than
                    // MatchResult.Fail, so the caller receives exactly what the sequence matcher
                    // reported.
                    if (!nestedResult.Success)
                    {
                        return nestedResult;
                    }
                    // Combine merges the nested result into the running result; its return value
                    // must be kept because the result is reassigned, not changed in place.
                    psResult = psResult.Combine(nestedResult);
                    return psResult;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Yields one result for each way the Content sequence can match, each built on top of
            /// currBs; a node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is JSTemplateLiteral)
                {
                    var n = (JSTemplateLiteral)compound;
                    // MultiMatch receives the result so far and the context, so any state already
                    // gathered by outer matchers is carried into the sequence match.
                    foreach (IMatchResult ContentMatchResult in this.ContentPropMatcher.MultiMatch(0, n.Content, currentResult, ctxt))
                    {
                        // Each yielded result is the sequence matcher's output, which already
                        // includes currBs; no extra Combine is needed here.
                        currentResult = ContentMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }
            /// <summary>
            /// Produces "(JSTemplateLiteral _: ((@`_.Content` :S)))" when the sequence matcher
            /// writes "S".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSTemplateLiteral _");
                builder.Append(": (");
                builder.Append("(");
                // The `_.Content` label names the property being matched, in the same form used
                // for every property pattern in this file.
                builder.Append("@`_.Content` :");
                this.ContentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        #endregion

        #region JSInterpolatedText

        /// <summary>
        /// Defines the patterns and methods used to pattern match JSInterpolatedText AST nodes
        /// </summary>
        public class JSInterpolatedTextMatcher : BaseTypeMatcher
        {
            #region Matcher

            /// <summary>
            /// The Text property is an atom (a plain value, not a child node), so its sub-matcher
            /// is used through MatchAtom and MultiMatchAtom.
            /// </summary>
            public JSInterpolatedTextMatcher(IMatcher TextPropMatcher)
            {
                this.TextPropMatcher = TextPropMatcher;
            }
            #endregion

            #region Properties matchers
            /// <summary>
            /// Set once by the constructor and used by all three match operations.
            /// </summary>
            IMatcher TextPropMatcher;
            #endregion

            #region Match operations
            /// <summary>
            /// Succeeds only for a JSInterpolatedText node whose Text value is accepted by the atom
            /// matcher.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is JSInterpolatedText)
                {
                    var n = (JSInterpolatedText)compound;
                    var psResult = new MatchResult(true);
                    IMatchResult nestedResult;
                    // MatchAtom is used here because Text is a value rather than an AST node; the
                    // compound properties elsewhere in this file go through MatchCompound.
                    nestedResult = this.TextPropMatcher.MatchAtom(n.Text);
                    if (!nestedResult.Success)
                    {
                        return nestedResult;
                    }
                    psResult = psResult.Combine(nestedResult);
                    return psResult;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Yields every result the atom matcher produces for Text, each extending currBs; other
            /// node types end the sequence with no results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is JSInterpolatedText)
                {
                    var n = (JSInterpolatedText)compound;
                    // The incoming result and context are passed down so the atom matcher can
                    // extend the state gathered so far.
                    foreach (IMatchResult TextMatchResult in this.TextPropMatcher.MultiMatchAtom(n.Text, currentResult, ctxt))
                    {
                        currentResult = TextMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }
            /// <summary>
            /// For an atom sub-pattern "T" this writes "(JSInterpolatedText _: ((@`_.Text` :T)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSInterpolatedText _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Text` :");
                this.TextPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        #endregion

        #region JSInterpolatedExpression

        /// <summary>
        /// Defines the patterns and methods used to pattern match JSInterpolatedExpression AST nodes
        /// </summary>
        public class JSInterpolatedExpressionMatcher : BaseTypeMatcher
        {
            #region Matcher

            /// <summary>
            /// Holds one compound matcher for the embedded expression of an interpolation.
            /// </summary>
            public JSInterpolatedExpressionMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            #endregion

            #region Properties matchers
            /// <summary>
            /// Set once by the constructor; applied to the node's Expr child.
            /// </summary>
            IMatcher ExprPropMatcher;
            #endregion

            #region Match operations
            /// <summary>
            /// Succeeds when the node is a JSInterpolatedExpression and its Expr child matches;
            /// otherwise returns the failure from the child or MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is JSInterpolatedExpression)
                {
                    var n = (JSInterpolatedExpression)compound;
                    var psResult = new MatchResult(true);
                    IMatchResult nestedResult;
                    // Expr is a child node, so it is matched with MatchCompound, which can recurse
                    // into further type matchers from this file.
                    nestedResult = this.ExprPropMatcher.MatchCompound(n.Expr);
                    if (!nestedResult.Success)
                    {
                        return nestedResult;
                    }
                    psResult = psResult.Combine(nestedResult);
                    return psResult;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Yields each result of matching Expr on top of currBs, in the order the child matcher
            /// produces them.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is JSInterpolatedExpression)
                {
                    var n = (JSInterpolatedExpression)compound;
                    // Enumeration is lazy: the child matcher only does work as the caller pulls
                    // results, so stopping early skips the remaining alternatives.
                    foreach (IMatchResult ExprMatchResult in this.ExprPropMatcher.MultiMatchCompound(n.Expr, currentResult, ctxt))
                    {
                        currentResult = ExprMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }
            /// <summary>
            /// Writes "(JSInterpolatedExpression _: ((@`_.Expr` :E)))" for a sub-pattern "E".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSInterpolatedExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        #endregion

        #region JSThis

        /// <summary>
        /// Defines the patterns and methods used to pattern match JSThis AST nodes
        /// </summary>
        public class JSThisMatcher : BaseTypeMatcher
        {
            #region Matcher
            /// <summary>
            /// The this-expression has no properties, so no sub-matchers are needed.
            /// </summary>
            public JSThisMatcher()
            {
            }
            #endregion

            #region Match operations
            /// <summary>
            /// The result depends only on the node type: any JSThis succeeds, anything else fails.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is JSThis)
                {
                    var n = (JSThis)compound;
                    return new MatchResult(true);
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// A JSThis node adds nothing to the match state, so the incoming result is passed on
            /// once, unchanged.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is JSThis)
                {
                    var n = (JSThis)compound;
                    yield return currentResult;
                }
                else
                {
                    // No results are produced for other node types.
                    yield break;
                }
            }
            /// <summary>
            /// Writes "(JSThis _)", the form used for nodes without properties.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSThis _");
                builder.Append(")");
            }
            #endregion
        }
        #endregion

        #region JSThrow

        /// <summary>
        /// Defines the patterns and methods used to pattern match JSThrow AST nodes
        /// </summary>
        public class JSThrowMatcher : BaseTypeMatcher
        {
            #region Matcher

            /// <summary>
            /// The semicolon is optional on the node, so its matcher is an OptionMatcher that
            /// records whether a semicolon is expected and, if so, which matcher checks it.
            /// </summary>
            public JSThrowMatcher(IMatcher ExprPropMatcher, OptionMatcher SemicolonPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.SemicolonPropMatcher = SemicolonPropMatcher;
            }
            #endregion

            #region Properties matchers
            /// <summary>
            /// Checked first in every match operation, before the semicolon.
            /// </summary>
            IMatcher ExprPropMatcher;
            /// <summary>
            /// Its Specified flag must agree with whether the node has a semicolon; Matcher is only
            /// used when both sides are present.
            /// </summary>
            OptionMatcher SemicolonPropMatcher;
            #endregion

            #region Match operations
            /// <summary>
            /// Matches Expr first and then the optional semicolon, stopping at the first failure; a
            /// successful result combines both.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is JSThrow)
                {
                    var n = (JSThrow)compound;
                    var psResult = new MatchResult(true);
                    IMatchResult nestedResult;
                    // If the expression fails, the semicolon is never looked at.
                    nestedResult = this.ExprPropMatcher.MatchCompound(n.Expr);
                    if (!nestedResult.Success)
                    {
                        return nestedResult;
                    }
                    psResult = psResult.Combine(nestedResult);
                    // Both present: the semicolon value is checked by the option's inner atom
                    // matcher.
                    if (n.Semicolon.HasValue && this.SemicolonPropMatcher.Specified)
                    {
                            nestedResult = this.SemicolonPropMatcher.Matcher.MatchAtom(n.Semicolon.Value);
                    }
                    else if (!n.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified)
                    {
                        // Both absent also counts as a match and adds nothing; for example, a
                        // throw without a semicolon matched by an unspecified option succeeds
                        // here.
                        nestedResult = new MatchResult(true);
                    }
                    else
                    {
                        // The remaining cases are mismatches: a semicolon present but not
                        // expected, or expected but missing; either fails the whole node.
                        nestedResult = MatchResult.Fail;
                    }
                    // Covers both the inner atom matcher failing and the mismatch case set just
                    // above.
                    if (!nestedResult.Success)
                    {
                        return nestedResult;
                    }
                    // Only reached when both properties matched, so the result holds the merged
                    // outcome of Expr and the semicolon.
                    psResult = psResult.Combine(nestedResult);
                    return psResult;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Enumerates every result for Expr and, for each one, every result for the optional
            /// semicolon built on top of it, giving the nested product of both.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is JSThrow)
                {
                    var n = (JSThrow)compound;
                    // Each Expr result becomes the starting state for the semicolon step below.
                    foreach (IMatchResult ExprMatchResult in this.ExprPropMatcher.MultiMatchCompound(n.Expr, currentResult, ctxt))
                    {
                        currentResult = ExprMatchResult;
                        IEnumerable<IMatchResult> SemicolonpropMatchResult;
                        // Same presence rules as Match: both present runs the inner atom matcher
                        // against the state from Expr.
                        if (n.Semicolon.HasValue && this.SemicolonPropMatcher.Specified) {
                            SemicolonpropMatchResult = this.SemicolonPropMatcher.Matcher.MultiMatchAtom(n.Semicolon.Value, currentResult, ctxt);
                        }
                        else if (!n.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified)
                        {
                            // Both absent passes the Expr result through as the only outcome of
                            // this step.
                            SemicolonpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                        }
                        else
                        {
                            // A presence mismatch ends the whole enumeration; it depends only on
                            // the node and the option, not on the Expr result, so it gives the
                            // same answer on every pass of the outer loop.
                            yield break;
                        }
                        // Each semicolon outcome already includes the Expr state, so it is yielded
                        // as is.
                        foreach (IMatchResult SemicolonMatchResult in SemicolonpropMatchResult)
                        {
                            currentResult = SemicolonMatchResult;
                            yield return currentResult;
                        }
                    }
                }
                else
                {
                }
            }
            /// <summary>
            /// Properties are joined with "&amp;", giving "(JSThrow _: ((@`_.Expr`
            /// :E)&amp;(@`_.Semicolon` :S)))" for sub-patterns "E" and "S".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSThrow _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The "&" goes between property groups only, never before the first or after the
                // last.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Semicolon` :");
                // The OptionMatcher writes its own text, including its form for an unspecified
                // option.
                this.SemicolonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        #endregion

        #region JSTry

        /// <summary>
        /// Defines the patterns and methods used to pattern match JSTry AST nodes
        /// </summary>
        public class JSTryMatcher : BaseTypeMatcher
        {
            #region Matcher

            /// <summary>
            /// Body is required; Catch and Finally are optional, so each of those gets an
            /// OptionMatcher whose Specified flag must agree with whether the node has that clause.
            /// </summary>
            public JSTryMatcher(IMatcher BodyPropMatcher, OptionMatcher CatchPropMatcher, OptionMatcher FinallyPropMatcher)
            {
                this.BodyPropMatcher = BodyPropMatcher;
                this.CatchPropMatcher = CatchPropMatcher;
                this.FinallyPropMatcher = FinallyPropMatcher;
            }
            #endregion

            #region Properties matchers
            /// <summary>
            /// Always checked first, before either optional clause.
            /// </summary>
            IMatcher BodyPropMatcher;
            /// <summary>
            /// When specified, its inner matcher is applied as a compound matcher to the node's
            /// catch clause.
            /// </summary>
            OptionMatcher CatchPropMatcher;
            /// <summary>
            /// When specified, its inner matcher is applied as a compound matcher to the node's
            /// finally clause.
            /// </summary>
            OptionMatcher FinallyPropMatcher;
            #endregion

            #region Match operations
            /// <summary>
            /// Checks Body, then Catch, then Finally, returning at the first failure; for example,
            /// a try with a catch but no finally matches only if the catch option is specified and
            /// the finally option is not.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is JSTry)
                {
                    var n = (JSTry)compound;
                    var psResult = new MatchResult(true);
                    IMatchResult nestedResult;
                    nestedResult = this.BodyPropMatcher.MatchCompound(n.Body);
                    if (!nestedResult.Success)
                    {
                        return nestedResult;
                    }
                    psResult = psResult.Combine(nestedResult);
                    // Both present: the catch clause is matched with the option's inner matcher.
                    if (n.Catch.HasValue && this.CatchPropMatcher.Specified)
                    {
                            nestedResult = this.CatchPropMatcher.Matcher.MatchCompound(n.Catch.Value);
                    }
                    else if (!n.Catch.HasValue && !this.CatchPropMatcher.Specified)
                    {
                        nestedResult = new MatchResult(true);
                    }
                    else
                    {
                        nestedResult = MatchResult.Fail;
                    }
                    if (!nestedResult.Success)
                    {
                        return nestedResult;
                    }
                    psResult = psResult.Combine(nestedResult);
                    // Finally follows the same present/absent rule as Catch, checked only after
                    // Body and Catch have both passed.
                    if (n.Finally.HasValue && this.FinallyPropMatcher.Specified)
                    {
                            nestedResult = this.FinallyPropMatcher.Matcher.MatchCompound(n.Finally.Value);
                    }
                    else if (!n.Finally.HasValue && !this.FinallyPropMatcher.Specified)
                    {
                        nestedResult = new MatchResult(true);
                    }
                    else
                    {
                        // A finally clause present without being expected, or expected but absent,
                        // fails the node.
                        nestedResult = MatchResult.Fail;
                    }
                    if (!nestedResult.Success)
                    {
                        return nestedResult;
                    }
                    psResult = psResult.Combine(nestedResult);
                    // The returned result merges the outcomes of all three properties.
                    return psResult;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Enumerates all combinations of Body, Catch and Finally results, nested in that
            /// order. If Body yields 2 results and Catch yields 3 for each, up to 6 states reach
            /// the Finally step, and each of those can yield several final results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is JSTry)
                {
                    var n = (JSTry)compound;
                    // Each Body result seeds the Catch step; currentResult is reset from the loop
                    // variable on every pass, so state from an earlier pass does not leak into the
                    // next.
                    foreach (IMatchResult BodyMatchResult in this.BodyPropMatcher.MultiMatchCompound(n.Body, currentResult, ctxt))
                    {
                        currentResult = BodyMatchResult;
                        IEnumerable<IMatchResult> CatchpropMatchResult;
                        // The Catch enumerable is created with the Body state at this moment;
                        // later changes to currentResult inside the inner loops do not affect it.
                        if (n.Catch.HasValue && this.CatchPropMatcher.Specified) {
                            CatchpropMatchResult = this.CatchPropMatcher.Matcher.MultiMatchCompound(n.Catch.Value, currentResult, ctxt);
                        }
                        else if (!n.Catch.HasValue && !this.CatchPropMatcher.Specified)
                        {
                            CatchpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                        }
                        else
                        {
                            // A Catch presence mismatch ends the enumeration outright.
                            yield break;
                        }
                        // Each Catch result becomes the starting state for the Finally step.
                        foreach (IMatchResult CatchMatchResult in CatchpropMatchResult)
                        {
                            currentResult = CatchMatchResult;
                            IEnumerable<IMatchResult> FinallypropMatchResult;
                            // Finally is matched on top of the current Catch result, so the final
                            // states carry all three properties.
                            if (n.Finally.HasValue && this.FinallyPropMatcher.Specified) {
                                FinallypropMatchResult = this.FinallyPropMatcher.Matcher.MultiMatchCompound(n.Finally.Value, currentResult, ctxt);
                            }
                            else if (!n.Finally.HasValue && !this.FinallyPropMatcher.Specified)
                            {
                                FinallypropMatchResult = MatchResult.SingleElementSequence(currentResult);
                            }
                            else
                            {
                                // A Finally presence mismatch ends the enumeration, including any
                                // Catch alternatives not yet tried.
                                yield break;
                            }
                            // Only results that passed all three steps reach the caller.
                            foreach (IMatchResult FinallyMatchResult in FinallypropMatchResult)
                            {
                                currentResult = FinallyMatchResult;
                                yield return currentResult;
                            }
                        }
                    }
                }
                else
                {
                }
            }
            /// <summary>
            /// Writes "(JSTry _: ((@`_.Body` :B)&amp;(@`_.Catch` :C)&amp;(@`_.Finally` :F)))" for
            /// sub-patterns "B", "C" and "F", with properties in the same order the matchers check
            /// them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSTry _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                this.BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Each property group is separated by "&", so the three groups need two
                // separators.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Catch` :");
                this.CatchPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Finally` :");
                this.FinallyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        #endregion

        #region JSCatch

        /// <summary>
        /// Defines the patterns and methods used to pattern match JSCatch AST nodes
        /// </summary>
        public class JSCatchMatcher : BaseTypeMatcher
        {
            #region Matcher

            /// <summary>
            /// Ident is an atom value and Body is a child node, so the two sub-matchers are used
            /// through the atom and compound entry points respectively.
            /// </summary>
            public JSCatchMatcher(IMatcher IdentPropMatcher, IMatcher BodyPropMatcher)
            {
                this.IdentPropMatcher = IdentPropMatcher;
                this.BodyPropMatcher = BodyPropMatcher;
            }
            #endregion

            #region Properties matchers
            /// <summary>
            /// Applied to the catch clause's identifier with MatchAtom or MultiMatchAtom.
            /// </summary>
            IMatcher IdentPropMatcher;
            /// <summary>
            /// Applied to the catch clause's body with MatchCompound or MultiMatchCompound.
            /// </summary>
            IMatcher BodyPropMatcher;
            #endregion

            #region Match operations
            /// <summary>
            /// Checks Ident and then Body; the body is not matched when the identifier fails.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is JSCatch)
                {
                    var n = (JSCatch)compound;
                    var psResult = new MatchResult(true);
                    IMatchResult nestedResult;
                    // Ident is checked with MatchAtom because it is a value, not a node.
                    nestedResult = this.IdentPropMatcher.MatchAtom(n.Ident);
                    if (!nestedResult.Success)
                    {
                        return nestedResult;
                    }
                    psResult = psResult.Combine(nestedResult);
                    // Only reached after Ident succeeded; the Body result is merged on top of it.
                    nestedResult = this.BodyPropMatcher.MatchCompound(n.Body);
                    if (!nestedResult.Success)
                    {
                        return nestedResult;
                    }
                    psResult = psResult.Combine(nestedResult);
                    return psResult;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// For each way Ident can match, enumerates each way Body can match on top of it,
            /// yielding every pair's combined result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is JSCatch)
                {
                    var n = (JSCatch)compound;
                    // Ident results are produced lazily, one at a time, as the caller pulls
                    // results.
                    foreach (IMatchResult IdentMatchResult in this.IdentPropMatcher.MultiMatchAtom(n.Ident, currentResult, ctxt))
                    {
                        currentResult = IdentMatchResult;
                        // The Body matcher starts from the Ident result, so everything gathered
                        // while matching Ident is visible while matching Body.
                        foreach (IMatchResult BodyMatchResult in this.BodyPropMatcher.MultiMatchCompound(n.Body, currentResult, ctxt))
                        {
                            currentResult = BodyMatchResult;
                            yield return currentResult;
                        }
                    }
                }
                else
                {
                }
            }
            /// <summary>
            /// Writes "(JSCatch _: ((@`_.Ident` :I)&amp;(@`_.Body` :B)))" for sub-patterns "I" and
            /// "B".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSCatch _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Ident` :");
                this.IdentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                this.BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        #endregion

        #region JSFinally

        /// <summary>
        /// Defines the patterns and methods used to pattern match JSFinally AST nodes
        /// </summary>
        public class JSFinallyMatcher : BaseTypeMatcher
        {
            #region Matcher

            /// <summary>
            /// A finally clause has one child, its Body, so a single compound matcher is enough.
            /// </summary>
            public JSFinallyMatcher(IMatcher BodyPropMatcher)
            {
                this.BodyPropMatcher = BodyPropMatcher;
            }
            #endregion

            #region Properties matchers
            IMatcher BodyPropMatcher;
            #endregion

            #region Match operations
            /// <summary>
            /// Succeeds for a JSFinally whose Body matches; the body's own failure result is
            /// returned unchanged.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is JSFinally)
                {
                    var n = (JSFinally)compound;
                    var psResult = new MatchResult(true);
                    IMatchResult nestedResult;
                    nestedResult = this.BodyPropMatcher.MatchCompound(n.Body);
                    if (!nestedResult.Success)
                    {
                        return nestedResult;
                    }
                    psResult = psResult.Combine(nestedResult);
                    return psResult;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields each Body match result built on currBs; any other node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is JSFinally)
                {
                    var n = (JSFinally)compound;
                    foreach (IMatchResult BodyMatchResult in this.BodyPropMatcher.MultiMatchCompound(n.Body, currentResult, ctxt))
                    {
                        currentResult = BodyMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }
            /// <summary>
            /// Writes "(JSFinally _: ((@`_.Body` :B)))" for a sub-pattern "B".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSFinally _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                this.BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        #endregion

        #region JSTypeOf

        /// <summary>
        /// Defines the patterns and methods used to pattern match JSTypeOf AST nodes
        /// </summary>
        public class JSTypeOfMatcher : BaseTypeMatcher
        {
            #region Matcher

            /// <summary>
            /// The property is named Expression here, not Expr, and that name appears in the
            /// generated pattern label too.
            /// </summary>
            public JSTypeOfMatcher(IMatcher ExpressionPropMatcher)
            {
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }
            #endregion

            #region Properties matchers
            IMatcher ExpressionPropMatcher;
            #endregion

            #region Match operations
            /// <summary>
            /// Succeeds for a JSTypeOf whose Expression child matches.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is JSTypeOf)
                {
                    var n = (JSTypeOf)compound;
                    var psResult = new MatchResult(true);
                    IMatchResult nestedResult;
                    nestedResult = this.ExpressionPropMatcher.MatchCompound(n.Expression);
                    if (!nestedResult.Success)
                    {
                        return nestedResult;
                    }
                    psResult = psResult.Combine(nestedResult);
                    return psResult;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Yields each result of matching Expression on top of currBs, in the child matcher's
            /// order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is JSTypeOf)
                {
                    var n = (JSTypeOf)compound;
                    foreach (IMatchResult ExpressionMatchResult in this.ExpressionPropMatcher.MultiMatchCompound(n.Expression, currentResult, ctxt))
                    {
                        currentResult = ExpressionMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }
            /// <summary>
            /// Writes "(JSTypeOf _: ((@`_.Expression` :E)))" for a sub-pattern "E".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSTypeOf _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        #endregion

        #region JSInc

        /// <summary>
        /// Defines the patterns and methods used to pattern match JSInc AST nodes
        /// </summary>
        public class JSIncMatcher : BaseTypeMatcher
        {
            #region Matcher

            /// <summary>
            /// Holds one compound matcher for the node's Expr child.
            /// </summary>
            public JSIncMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            #endregion

            #region Properties matchers
            IMatcher ExprPropMatcher;
            #endregion

            #region Match operations
            /// <summary>
            /// Succeeds for a JSInc whose Expr matches, returning the child's failure result
            /// otherwise.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is JSInc)
                {
                    var n = (JSInc)compound;
                    var psResult = new MatchResult(true);
                    IMatchResult nestedResult;
                    nestedResult = this.ExprPropMatcher.MatchCompound(n.Expr);
                    if (!nestedResult.Success)
                    {
                        return nestedResult;
                    }
                    psResult = psResult.Combine(nestedResult);
                    return psResult;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Yields one result for each way Expr matches, each extending currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is JSInc)
                {
                    var n = (JSInc)compound;
                    foreach (IMatchResult ExprMatchResult in this.ExprPropMatcher.MultiMatchCompound(n.Expr, currentResult, ctxt))
                    {
                        currentResult = ExprMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }
            /// <summary>
            /// Writes "(JSInc _: ((@`_.Expr` :E)))" for a sub-pattern "E".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSInc _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        #endregion

        #region JSDec

        /// <summary>
        /// Defines the patterns and methods used to pattern match JSDec AST nodes
        /// </summary>
        public partial class JSDecMatcher : BaseTypeMatcher
        {
            #region Matcher

            /// <summary>
            /// Stores the matcher for the Expr child, in the same way as the other single-child
            /// matchers in this file.
            /// </summary>
            public JSDecMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            #endregion

            #region Properties matchers
            /// <summary>
            /// Set once by the constructor.
            /// </summary>
            IMatcher ExprPropMatcher;
            #endregion
        }
        #endregion
    }
}
