/*
 * Structural matchers for JavaScript syntax nodes: ones that wrap a single Expr child, such as
 * JSDec, JSPreInc, JSNot and JSSpread, plus matchers for JSVarDeclarator, JSVarInit and JSVarStat,
 * and the field and constructor of JSVoidExprMatcher. Each matcher first tests the node's runtime
 * type and then hands every property to a child matcher in declaration order, so matchers nest
 * into a tree that mirrors the syntax tree. Match returns one combined result and stops at the
 * first failing property. MultiMatchCompound lazily yields every alternative result, feeding each
 * property's result into the next property's matcher as its starting point.
 * GenerateMatchinePattern writes a textual pattern for the same tree by recursing into the child
 * matchers.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Zenletia.JavaScript.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /* Special overload for JSDec. ExprPropMatcher must be specified; the JSDec node must macth all its specified properties */
        public partial class JSDecMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Tests that the node is a JSDec and then asks ExprPropMatcher to match its Expr
            /// child. A failing child result is returned as is, so the caller sees the child's own
            /// failure rather than MatchResult.Fail. Any node of another type gives
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSDec compoundCasted)
                {
                    // Starts from a plain success so that Combine can merge in each property's
                    // result; with only one property, the final value is the child's result
                    // combined with this success.
                    result = new MatchResult(true);
                    IMatchResult ExprMatchResult = ExprPropMatcher.MatchCompound(compoundCasted.Expr);
                    // Returning early keeps a failure from being merged into the success, and it
                    // skips any later work once one property has failed.
                    if (!ExprMatchResult.Success) { return ExprMatchResult; }
                    result = result.Combine(ExprMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields one result per way ExprPropMatcher can match the Expr child, with currBs
            /// passed in as the starting result. The sequence is lazy: nothing is matched until the
            /// caller enumerates it. A node of another type gives an empty sequence rather than a
            /// failing result, so callers detect failure by getting no results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSDec compoundCasted)
                {
                    // Each child alternative is passed straight through with no further check, so
                    // this matcher yields exactly as many results as the child does, in the same
                    // order.
                    foreach (IMatchResult ExprMatchResult in ExprPropMatcher.MultiMatchCompound(compoundCasted.Expr, currentResult, ctxt)) { currentResult = ExprMatchResult; yield return currentResult; }
                }
                else { yield break; }
            }



            /// <summary>
            /// Writes (JSDec _: ((@`_.Expr` :X))), where X is whatever ExprPropMatcher writes. For
            /// example, a child that writes Y gives (JSDec _: ((@`_.Expr` :Y))). The three opening
            /// and three closing parentheses must stay balanced around the child's text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSDec _");
                builder.Append(": (");
                builder.Append("(");
                // The label pairs the property path `_.Expr` with the sub-pattern written next,
                // which is the same property Match checks.
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /* Special overload for JSPreDec. ExprPropMatcher must be specified; the JSPreDec node must macth all its specified properties */
        public class JSPreDecMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the Expr child. The constructor sets it once, and Match,
            /// MultiMatchCompound and GenerateMatchinePattern all read it.
            /// </summary>
            IMatcher ExprPropMatcher;
            public JSPreDecMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            /// <summary>
            /// Same flow as the other single-child matchers: type test, child match, early return
            /// of a failing child result, otherwise the child's result combined with a fresh
            /// success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSPreDec compoundCasted)
                {
                    result = new MatchResult(true);
                    // Expr is cast to ICompound before matching; the other single-child matchers
                    // in this set pass Expr without a cast.
                    IMatchResult ExprMatchResult = ExprPropMatcher.MatchCompound((ICompound)(compoundCasted.Expr));
                    if (!ExprMatchResult.Success) { return ExprMatchResult; }
                    result = result.Combine(ExprMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Lazily yields each alternative from the Expr child, starting from currBs. A node
            /// that is not a JSPreDec gives no results at all.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSPreDec compoundCasted)
                {
                    foreach (IMatchResult ExprMatchResult in ExprPropMatcher.MultiMatchCompound(compoundCasted.Expr, currentResult, ctxt)) { currentResult = ExprMatchResult; yield return currentResult; }
                }
                else { yield break; }
            }



            /// <summary>
            /// Produces (JSPreDec _: ((@`_.Expr` :X))) with X written by the child matcher, so
            /// nested patterns appear inside the innermost parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSPreDec _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /* Special overload for JSPreInc. ExprPropMatcher must be specified; the JSPreInc node must macth all its specified properties */
        public class JSPreIncMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher for the operand. The constructor stores it as given, and each member
            /// uses it for the Expr property.
            /// </summary>
            IMatcher ExprPropMatcher;
            public JSPreIncMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            /// <summary>
            /// Succeeds only for a JSPreInc whose Expr the child matcher accepts. A JSPreDec or any
            /// other unary node fails here even though it has the same shape.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSPreInc compoundCasted)
                {
                    result = new MatchResult(true);
                    // The child's result is kept as is when it fails, so any detail it carries
                    // reaches the caller.
                    IMatchResult ExprMatchResult = ExprPropMatcher.MatchCompound(compoundCasted.Expr);
                    if (!ExprMatchResult.Success) { return ExprMatchResult; }
                    result = result.Combine(ExprMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Enumerates child alternatives lazily. Because the type test comes first, a wrong
            /// node type ends the sequence before the child matcher is ever called.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSPreInc compoundCasted)
                {
                    foreach (IMatchResult ExprMatchResult in ExprPropMatcher.MultiMatchCompound(compoundCasted.Expr, currentResult, ctxt)) { currentResult = ExprMatchResult; yield return currentResult; }
                }
                else { yield break; }
            }



            /// <summary>
            /// The node type name in the text must match the type tested in Match, so the printed
            /// pattern describes what this matcher accepts.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSPreInc _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /* Special overload for JSNegate. ExprPropMatcher must be specified; the JSNegate node must macth all its specified properties */
        public class JSNegateMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher applied to the negated operand.
            /// </summary>
            IMatcher ExprPropMatcher;
            public JSNegateMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            /// <summary>
            /// Type test for JSNegate, then a single child match on Expr; the combined result is
            /// returned only when both pass.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSNegate compoundCasted)
                {
                    result = new MatchResult(true);
                    IMatchResult ExprMatchResult = ExprPropMatcher.MatchCompound(compoundCasted.Expr);
                    if (!ExprMatchResult.Success) { return ExprMatchResult; }
                    result = result.Combine(ExprMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// One yielded result per child alternative. The caller can stop enumerating early, and
            /// no further child alternatives are then computed.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSNegate compoundCasted)
                {
                    foreach (IMatchResult ExprMatchResult in ExprPropMatcher.MultiMatchCompound(compoundCasted.Expr, currentResult, ctxt)) { currentResult = ExprMatchResult; yield return currentResult; }
                }
                else { yield break; }
            }



            /// <summary>
            /// Writes the JSNegate pattern with the same parenthesis layout as the other
            /// single-child matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSNegate _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /* Special overload for JSPositive. ExprPropMatcher must be specified; the JSPositive node must macth all its specified properties */
        public class JSPositiveMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher applied to the operand of a JSPositive node.
            /// </summary>
            IMatcher ExprPropMatcher;
            public JSPositiveMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            /// <summary>
            /// A JSPositive node passes only if its Expr matches; a failing child result is
            /// returned unchanged, and a node of another type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSPositive compoundCasted)
                {
                    result = new MatchResult(true);
                    IMatchResult ExprMatchResult = ExprPropMatcher.MatchCompound(compoundCasted.Expr);
                    if (!ExprMatchResult.Success) { return ExprMatchResult; }
                    result = result.Combine(ExprMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Threads currBs into the child matcher so that results from earlier in the pattern
            /// carry into the Expr match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSPositive compoundCasted)
                {
                    foreach (IMatchResult ExprMatchResult in ExprPropMatcher.MultiMatchCompound(compoundCasted.Expr, currentResult, ctxt)) { currentResult = ExprMatchResult; yield return currentResult; }
                }
                else { yield break; }
            }



            /// <summary>
            /// Appends the JSPositive pattern; the child matcher writes its part between the label
            /// and the three closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSPositive _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /* Special overload for JSNot. ExprPropMatcher must be specified; the JSNot node must macth all its specified properties */
        public class JSNotMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the operand of the logical not.
            /// </summary>
            IMatcher ExprPropMatcher;
            public JSNotMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            /// <summary>
            /// Checks the JSNot type, then matches Expr. A child that fails short-circuits the
            /// method and returns its own result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSNot compoundCasted)
                {
                    result = new MatchResult(true);
                    IMatchResult ExprMatchResult = ExprPropMatcher.MatchCompound(compoundCasted.Expr);
                    if (!ExprMatchResult.Success) { return ExprMatchResult; }
                    result = result.Combine(ExprMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Lazily passes through every alternative the child yields for Expr. A node of another
            /// type gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSNot compoundCasted)
                {
                    foreach (IMatchResult ExprMatchResult in ExprPropMatcher.MultiMatchCompound(compoundCasted.Expr, currentResult, ctxt)) { currentResult = ExprMatchResult; yield return currentResult; }
                }
                else { yield break; }
            }



            /// <summary>
            /// Emits (JSNot _: ((@`_.Expr` :X))), with X supplied by the child matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSNot _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /* Special overload for JSBitNot. ExprPropMatcher must be specified; the JSBitNot node must macth all its specified properties */
        public class JSBitNotMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the operand of the bitwise not.
            /// </summary>
            IMatcher ExprPropMatcher;
            public JSBitNotMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            /// <summary>
            /// JSBitNot is tested as its own type, so a JSNot node does not match here even though
            /// both wrap one Expr.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSBitNot compoundCasted)
                {
                    result = new MatchResult(true);
                    IMatchResult ExprMatchResult = ExprPropMatcher.MatchCompound(compoundCasted.Expr);
                    if (!ExprMatchResult.Success) { return ExprMatchResult; }
                    result = result.Combine(ExprMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields each child alternative from the Expr match in order, starting from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSBitNot compoundCasted)
                {
                    foreach (IMatchResult ExprMatchResult in ExprPropMatcher.MultiMatchCompound(compoundCasted.Expr, currentResult, ctxt)) { currentResult = ExprMatchResult; yield return currentResult; }
                }
                else { yield break; }
            }



            /// <summary>
            /// Writes the JSBitNot pattern using the shared single-property layout.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSBitNot _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /* Special overload for JSSpread. ExprPropMatcher must be specified; the JSSpread node must macth all its specified properties */
        public class JSSpreadMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the expression being spread.
            /// </summary>
            IMatcher ExprPropMatcher;
            public JSSpreadMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            /// <summary>
            /// Accepts a JSSpread whose Expr satisfies the child matcher; otherwise returns the
            /// child's failure or MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSSpread compoundCasted)
                {
                    result = new MatchResult(true);
                    IMatchResult ExprMatchResult = ExprPropMatcher.MatchCompound(compoundCasted.Expr);
                    if (!ExprMatchResult.Success) { return ExprMatchResult; }
                    result = result.Combine(ExprMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Passes through the child's alternatives for Expr. An empty child sequence means no
            /// match for this node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSSpread compoundCasted)
                {
                    foreach (IMatchResult ExprMatchResult in ExprPropMatcher.MultiMatchCompound(compoundCasted.Expr, currentResult, ctxt)) { currentResult = ExprMatchResult; yield return currentResult; }
                }
                else { yield break; }
            }



            /// <summary>
            /// Emits (JSSpread _: ((@`_.Expr` :X))), where X is the child's pattern text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSSpread _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /* Special overload for JSVarDeclarator. NamePropMatcher and InitPropMatcher must be specified; the JSVarDeclarator node must macth the macthing senttences of its specified properties */
        public class JSVarDeclaratorMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the Name property, which is matched as an atom rather than a compound.
            /// </summary>
            IMatcher NamePropMatcher;
            /// <summary>
            /// Optional matcher: Specified says whether the pattern expects an Init value, and
            /// Matcher is used only when it is.
            /// </summary>
            OptionMatcher InitPropMatcher;
            public JSVarDeclaratorMatcher(IMatcher NamePropMatcher, OptionMatcher InitPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.InitPropMatcher = InitPropMatcher;
            }
            /// <summary>
            /// Matches Name first, then Init; the first failure is returned as soon as it occurs,
            /// and success combines both results onto a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSVarDeclarator compoundCasted)
                {
                    result = new MatchResult(true);
                    // MatchAtom is used because Name is a leaf value rather than a sub-node.
                    IMatchResult NameMatchResult = NamePropMatcher.MatchAtom(compoundCasted.Name);
                    if (!NameMatchResult.Success) { return NameMatchResult; }
                    result = result.Combine(NameMatchResult);
                    IMatchResult InitMatchResult;
                    // The optional Init must agree with the pattern. A value that is present with
                    // a specified matcher is matched; both absent counts as success; one without
                    // the other fails outright. For example, a declarator with no initializer
                    // checked against a pattern that specifies Init returns MatchResult.Fail.
                    if (compoundCasted.Init.HasValue && InitPropMatcher.Specified) InitMatchResult = InitPropMatcher.Matcher.MatchCompound(compoundCasted.Init.Value);
                    else if (!compoundCasted.Init.HasValue && !InitPropMatcher.Specified) InitMatchResult = new MatchResult(true);
                    else return MatchResult.Fail;
                    // Reached only in the first two cases; in the both-absent case this check
                    // always passes.
                    if (!InitMatchResult.Success) { return InitMatchResult; }
                    result = result.Combine(InitMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// For each alternative match of Name, Init is matched starting from that alternative's
            /// result. Results come out in nested order: all Init alternatives for the first name
            /// result, then those for the second, and so on.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSVarDeclarator compoundCasted)
                {
                    foreach (IMatchResult NameMatchResult in NamePropMatcher.MultiMatchAtom(compoundCasted.Name, currentResult, ctxt))
                    {
                        currentResult = NameMatchResult;
                        IEnumerable<IMatchResult> InitpropMatchResult;
                        // The Init matcher continues from the Name alternative's result, so
                        // anything Name matched is visible while Init is matched.
                        if (compoundCasted.Init.HasValue && InitPropMatcher.Specified) InitpropMatchResult = InitPropMatcher.Matcher.MultiMatchCompound(compoundCasted.Init.Value, currentResult, ctxt);
                        else if (!compoundCasted.Init.HasValue && !InitPropMatcher.Specified)
                        {
                            // Passes the name's result through unchanged as the only alternative,
                            // so a matching declarator without Init yields once per Name
                            // alternative.
                            InitpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                        }
                        else
                        {
                            // A presence mismatch ends the whole sequence. The check depends only
                            // on the node and the pattern, so every other Name alternative would
                            // reach the same case.
                            yield break;
                        }
                        foreach (IMatchResult InitMatchResult in InitpropMatchResult) { currentResult = InitMatchResult; yield return currentResult; }
                    }
                }
                else { yield break; }
            }



            /// <summary>
            /// Writes (JSVarDeclarator _: ((@`_.Name` :N)&amp;(@`_.Init` :I))), with the two
            /// property sub-patterns joined by &amp; in the same order Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSVarDeclarator _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Init` :");
                // The optional matcher writes the Init sub-pattern itself.
                InitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /* Special overload for JSVarInit. ExprPropMatcher must be specified; the JSVarInit node must macth all its specified properties */
        public class JSVarInitMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the initializer expression.
            /// </summary>
            IMatcher ExprPropMatcher;
            public JSVarInitMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            /// <summary>
            /// Type test for JSVarInit followed by one child match on Expr; a failing child result
            /// is returned unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSVarInit compoundCasted)
                {
                    result = new MatchResult(true);
                    IMatchResult ExprMatchResult = ExprPropMatcher.MatchCompound(compoundCasted.Expr);
                    if (!ExprMatchResult.Success) { return ExprMatchResult; }
                    result = result.Combine(ExprMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Lazily yields every alternative the child produces for Expr. A node of another type
            /// yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSVarInit compoundCasted)
                {
                    foreach (IMatchResult ExprMatchResult in ExprPropMatcher.MultiMatchCompound(compoundCasted.Expr, currentResult, ctxt)) { currentResult = ExprMatchResult; yield return currentResult; }
                }
                else { yield break; }
            }



            /// <summary>
            /// Writes the JSVarInit pattern in the single-property layout.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSVarInit _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /* Special overload for JSVarStat. VarDeclarationKeywordPropMatcher, DeclaratorsPropMatcher and SemicolonPropMatcher must be specified; the JSVarStat node must macth the macthing senttences of its specified properties */
        public class JSVarStatMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the declaration keyword, matched as an atom.
            /// </summary>
            IMatcher VarDeclarationKeywordPropMatcher;
            /// <summary>
            /// Sequence matcher over the declarator list. It receives a start index and the whole
            /// list rather than a single node.
            /// </summary>
            ISeqMatcher<JSVarDecl> DeclaratorsPropMatcher;
            /// <summary>
            /// Optional matcher for the semicolon; its Specified flag has to agree with whether the
            /// statement has one.
            /// </summary>
            OptionMatcher SemicolonPropMatcher;
            public JSVarStatMatcher(IMatcher VarDeclarationKeywordPropMatcher, ISeqMatcher<JSVarDecl> DeclaratorsPropMatcher, OptionMatcher SemicolonPropMatcher)
            {
                this.VarDeclarationKeywordPropMatcher = VarDeclarationKeywordPropMatcher;
                this.DeclaratorsPropMatcher = DeclaratorsPropMatcher;
                this.SemicolonPropMatcher = SemicolonPropMatcher;
            }
            /// <summary>
            /// Checks keyword, declarators and semicolon in that order, returning the first failing
            /// result. Only when all three pass does it return their combined result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSVarStat compoundCasted)
                {
                    result = new MatchResult(true);
                    IMatchResult VarDeclarationKeywordMatchResult = VarDeclarationKeywordPropMatcher.MatchAtom(compoundCasted.VarDeclarationKeyword);
                    if (!VarDeclarationKeywordMatchResult.Success) { return VarDeclarationKeywordMatchResult; }
                    result = result.Combine(VarDeclarationKeywordMatchResult);
                    // Declarators are matched as a sequence starting at index 0, so the sequence
                    // matcher sees the list from its first element.
                    IMatchResult DeclaratorsMatchResult = DeclaratorsPropMatcher.Match(0, compoundCasted.Declarators);
                    if (!DeclaratorsMatchResult.Success) { return DeclaratorsMatchResult; }
                    result = result.Combine(DeclaratorsMatchResult);
                    IMatchResult SemicolonMatchResult;
                    // Same presence rule as Init on declarators: semicolon present with a
                    // specified matcher is matched, both absent succeeds, and a mismatch fails. A
                    // statement without a semicolon against a pattern that specifies one returns
                    // MatchResult.Fail.
                    if (compoundCasted.Semicolon.HasValue && SemicolonPropMatcher.Specified) SemicolonMatchResult = SemicolonPropMatcher.Matcher.MatchAtom(compoundCasted.Semicolon.Value);
                    else if (!compoundCasted.Semicolon.HasValue && !SemicolonPropMatcher.Specified) SemicolonMatchResult = new MatchResult(true);
                    else return MatchResult.Fail;
                    if (!SemicolonMatchResult.Success) { return SemicolonMatchResult; }
                    result = result.Combine(SemicolonMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Explores alternatives depth-first: for every keyword result, every declarators
            /// result that continues from it, and for each of those, every semicolon result. If the
            /// keyword gives 1 result, the declarators 2 and the semicolon 1 each, the caller sees
            /// 2 results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSVarStat compoundCasted)
                {
                    foreach (IMatchResult VarDeclarationKeywordMatchResult in VarDeclarationKeywordPropMatcher.MultiMatchAtom(compoundCasted.VarDeclarationKeyword, currentResult, ctxt))
                    {
                        currentResult = VarDeclarationKeywordMatchResult;
                        // Each declarators alternative starts from the current keyword result, so
                        // results carry through from property to property.
                        foreach (IMatchResult DeclaratorsMatchResult in DeclaratorsPropMatcher.MultiMatch(0, compoundCasted.Declarators, currentResult, ctxt))
                        {
                            currentResult = DeclaratorsMatchResult;
                            IEnumerable<IMatchResult> SemicolonpropMatchResult;
                            if (compoundCasted.Semicolon.HasValue && SemicolonPropMatcher.Specified) SemicolonpropMatchResult = SemicolonPropMatcher.Matcher.MultiMatchAtom(compoundCasted.Semicolon.Value, currentResult, ctxt);
                            else if (!compoundCasted.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                            {
                                // With no semicolon on either side, the declarators result is
                                // yielded unchanged as the only alternative.
                                SemicolonpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                            }
                            else
                            {
                                // A semicolon presence mismatch stops the whole enumeration,
                                // including any remaining declarator and keyword alternatives.
                                // Since the check looks only at the node and the pattern, those
                                // alternatives would all reach the same case.
                                yield break;
                            }
                            foreach (IMatchResult SemicolonMatchResult in SemicolonpropMatchResult) { currentResult = SemicolonMatchResult; yield return currentResult; }
                        }
                    }
                }
                else { yield break; }
            }



            /// <summary>
            /// Writes the three property sub-patterns joined by &amp; inside (JSVarStat _: (...)),
            /// in the same order Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSVarStat _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.VarDeclarationKeyword` :");
                VarDeclarationKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Declarators` :");
                DeclaratorsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Semicolon` :");
                SemicolonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /* Special overload for JSVoidExpr. ExprPropMatcher must be specified; the JSVoidExpr node must macth all its specified properties */
        public partial class JSVoidExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the Expr child of a JSVoidExpr node, set once by the constructor.
            /// </summary>
            IMatcher ExprPropMatcher;
            /// <summary>
            /// Stores the given child matcher as it is, with no check on its value.
            /// </summary>
            public JSVoidExprMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
        }
    }
}
