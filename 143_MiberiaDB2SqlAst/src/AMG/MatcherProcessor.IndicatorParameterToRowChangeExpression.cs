/*
 * Matchers for several Db2 AST node types each check a node's runtime type, then test its
 * properties one by one with the property matchers given to their constructors. Match gives a
 * single result: it folds each property's result into a running success with Combine and returns
 * the first failing result as soon as one appears. MultiMatchCompound enumerates lazily instead,
 * passing the match state through the properties in a fixed order with nested loops, so later
 * property matchers see the state earlier ones produced and every combination is yielded. Optional
 * properties go through an OptionMatcher whose Specified flag must agree with whether the node
 * holds a value. GenerateMatchinePattern writes a parenthesised text pattern naming the node type
 * and each property with its sub-pattern.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Miberia.DB2.Sql.Ast.AMG
{
    /// <summary>
    /// Matcher processor for AST nodes
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class Db2IndicatorParameterMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields every match state reachable by matching Indicator and then HostParameterName
            /// against the node, starting from currBs. A node of any other type yields nothing.
            /// Results come lazily, so the property matchers run only as the caller enumerates.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // bs is the state handed to the next property matcher; each loop level overwrites
                // it with its own current element before using it, so the state in use always
                // belongs to the current branch.
                IMatchResult bs = currBs;
                // The type test is the only filter on the node kind; everything below reads
                // properties that exist only on Db2IndicatorParameter.
                if (compound is Db2IndicatorParameter)
                {
                    Db2IndicatorParameter c = (Db2IndicatorParameter)compound;
                    IEnumerable<IMatchResult> bsResIndicator;
                    // Indicator is matched with MultiMatchAtom, not MultiMatchCompound, so the
                    // inner matcher receives the unwrapped value. A present value with an
                    // unspecified option, or an absent value with a specified option, ends the
                    // sequence with no results.
                    if (c.Indicator.HasValue && IndicatorPropMatcher.Specified)        // 'false' valued Atoms may be absent from the AST
                        bsResIndicator = IndicatorPropMatcher.Matcher.MultiMatchAtom(c.Indicator.Value, bs, ctxt);
                    else if (!c.Indicator.HasValue && !IndicatorPropMatcher.Specified)   // OptionMatchers with no inner Matcher will 'Specified' them.
                        bsResIndicator = MatchResult.SingleElementSequence(bs);
                    else
                        yield break;

                    // Each Indicator result becomes the starting state for HostParameterName. If
                    // Indicator yields 2 states and HostParameterName yields 3 for each, 6 states
                    // are yielded, grouped by Indicator state.
                    foreach (var bsIndicator in bsResIndicator)
                    {
                        bs = bsIndicator;
                        // HostParameterName is not optional here, so it is always matched as a
                        // compound, with no HasValue check.
                        foreach (var bsResHostParameterName in HostParameterNamePropMatcher.MultiMatchCompound(c.HostParameterName, bs, ctxt))
                        {
                            bs = bsResHostParameterName;
                            yield return bs;
                        }
                    }
                    // Ends the enumeration once all combinations are exhausted; nothing follows
                    // the type branch.
                    yield break;
                }
            }
            /// <summary>
            /// Appends this matcher's pattern to builder, with each property's sub-pattern written
            /// in place by its own matcher, so the output nests as deeply as the matcher tree.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Three openings here and below are balanced by the two closings at the end plus
                // the one after each property, giving output such as "(Db2IndicatorParameter _:
                // ((@`_.Indicator` :A)&(@`_.HostParameterName` :B)))" when the sub-patterns are A
                // and B.
                builder.Append("("); // NestedMatcher
                builder.Append("Db2IndicatorParameter _");
                builder.Append(": (");
                builder.Append("(");
                // Each property appears as a backquoted path on the "_" binding followed by its
                // sub-pattern, and "&" joins the property clauses.
                builder.Append("@`_.Indicator` :"); IndicatorPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.HostParameterName` :"); HostParameterNamePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a Db2IsValidatedPredicate node by its Expr, its optional Not flag and its
        /// optional AccordingClause, checked in that order in all three methods.
        /// </summary>
        public class Db2IsValidatedPredicateMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required matcher for Expr; it is matched as a compound and runs first, so its
            /// failure stops Match before the optional parts are looked at.
            /// </summary>
            private IMatcher ExprPropMatcher;
            /// <summary>
            /// Not is an atom, so its inner Matcher is called with MatchAtom or MultiMatchAtom
            /// rather than the compound forms.
            /// </summary>
            private OptionMatcher NotPropMatcher;
            /// <summary>
            /// AccordingClause is a compound, so its inner Matcher is called with MatchCompound or
            /// MultiMatchCompound.
            /// </summary>
            private OptionMatcher AccordingClausePropMatcher;

            /// <summary>
            /// Stores the three property matchers; no null checks are made, so a null argument
            /// surfaces only when a match method first uses it.
            /// </summary>
            public Db2IsValidatedPredicateMatcher(IMatcher ExprPropMatcher, OptionMatcher NotPropMatcher, OptionMatcher AccordingClausePropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.NotPropMatcher = NotPropMatcher;
                this.AccordingClausePropMatcher = AccordingClausePropMatcher;

            }
            /// <summary>
            /// Returns a single result for the node: MatchResult.Fail for a node of another type,
            /// the first failing property result if any property fails, and otherwise the Combine
            /// of every property result with an initial success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // csRes starts as a plain success and grows by Combine after each passing
                // property, so on success it carries contributions from all three properties.
                IMatchResult csRes;
                if (compound is Db2IsValidatedPredicate)
                {
                    IMatchResult csTempRes;
                    Db2IsValidatedPredicate c = (Db2IsValidatedPredicate)compound;

                    // The seed success lets every property result be folded in the same way,
                    // including the first.
                    csRes = new MatchResult(true);

                    // A failure is returned as the sub-matcher produced it, not as
                    // MatchResult.Fail, so the caller receives that matcher's own failure object.
                    csTempRes = this.ExprPropMatcher.MatchCompound(c.Expr);
                    if (!csTempRes.Success)
                        return csTempRes;

                    csRes = csRes.Combine(csTempRes);

                    // Four cases: value present and option specified runs the inner matcher; both
                    // absent counts as success; either mismatch fails. For example, a node whose
                    // Not has no value checked against a specified Not option fails here.
                    if (c.Not.HasValue && NotPropMatcher.Specified)        // 'false' valued Atoms may be absent from the AST
                        csTempRes = this.NotPropMatcher.Matcher.MatchAtom(c.Not.Value);
                    else if (!c.Not.HasValue && !NotPropMatcher.Specified)   // OptionMatchers with no inner Matcher will 'Specified' them.
                        csTempRes = new MatchResult(true);
                    else
                        csTempRes = MatchResult.Fail;

                    if (!csTempRes.Success)
                        return csTempRes;

                    csRes = csRes.Combine(csTempRes);

                    // Same four-case rule as Not, but AccordingClause's value is passed to
                    // MatchCompound.
                    if (c.AccordingClause.HasValue && AccordingClausePropMatcher.Specified)        // 'false' valued Atoms may be absent from the AST
                        csTempRes = this.AccordingClausePropMatcher.Matcher.MatchCompound(c.AccordingClause.Value);
                    else if (!c.AccordingClause.HasValue && !AccordingClausePropMatcher.Specified)   // OptionMatchers with no inner Matcher will 'Specified' them.
                        csTempRes = new MatchResult(true);
                    else
                        csTempRes = MatchResult.Fail;

                    if (!csTempRes.Success)
                        return csTempRes;

                    csRes = csRes.Combine(csTempRes);
                }
                else
                    csRes = MatchResult.Fail;
                // Reached both on full success and on a type mismatch; early property failures
                // have already returned above.
                return csRes;
            }

            /// <summary>
            /// Lazy counterpart of Match: yields every state produced by matching Expr, then Not,
            /// then AccordingClause, each step starting from a state yielded by the previous one. A
            /// node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is Db2IsValidatedPredicate)
                {
                    Db2IsValidatedPredicate c = (Db2IsValidatedPredicate)compound;
                    // The outer loop runs once per Expr result, so a property that can match in
                    // several ways multiplies the number of yielded states.
                    foreach (IMatchResult bsExpr in ExprPropMatcher.MultiMatchCompound(c.Expr, bs, ctxt))
                    {
                        bs = bsExpr;

                        IEnumerable<IMatchResult> bsResNot;
                        // A mismatch between HasValue and Specified here leaves the loop with
                        // break; since nothing follows the loop, the enumeration ends with no
                        // results, as yield break would. The mismatch depends only on the node and
                        // the option, so it occurs on the first Expr state or never.
                        if (c.Not.HasValue && NotPropMatcher.Specified)        // 'false' valued Atoms may be absent from the AST
                            bsResNot = NotPropMatcher.Matcher.MultiMatchAtom(c.Not.Value, bs, ctxt);
                        else if (!c.Not.HasValue && !NotPropMatcher.Specified)   // OptionMatchers with no inner Matcher will 'Specified' them.
                            bsResNot = MatchResult.SingleElementSequence(bs);
                        else
                            break;

                        // For an absent Not with an unspecified option, this loop runs exactly
                        // once with the Expr state unchanged.
                        foreach (var bsNot in bsResNot)
                        {
                            IEnumerable<IMatchResult> bsResAccordingClause;
                            bs = bsNot;
                            // A mismatch on AccordingClause ends the whole enumeration, not only
                            // this branch, because the check depends on the node and not on the
                            // state.
                            if (c.AccordingClause.HasValue && AccordingClausePropMatcher.Specified)        // 'false' valued Atoms may be absent from the AST
                                bsResAccordingClause = AccordingClausePropMatcher.Matcher.MultiMatchCompound(c.AccordingClause.Value, bs, ctxt);
                            else if (!c.AccordingClause.HasValue && !AccordingClausePropMatcher.Specified)   // OptionMatchers with no inner Matcher will 'Specified' them.
                                bsResAccordingClause = MatchResult.SingleElementSequence(bs);
                            else
                                yield break;

                            foreach (var bsAccordingClause in bsResAccordingClause)
                            {
                                bs = bsAccordingClause;
                                yield return bs;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes "(Db2IsValidatedPredicate _: (" followed by the Expr, Not and AccordingClause
            /// clauses joined by "&amp;" and two closing parentheses. The OptionMatchers write
            /// their own sub-patterns, whether or not they are Specified.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("("); // NestedMatcher
                builder.Append("Db2IsValidatedPredicate _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :"); ExprPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Not` :"); NotPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AccordingClause` :"); AccordingClausePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a Db2JsonExistsFunction node over five properties in a fixed order: JsonExpr,
        /// FormatNode, PathExpression, AsPathName and OnErrorNode. JsonExpr and PathExpression are
        /// required; the others go through OptionMatchers.
        /// </summary>
        public class Db2JsonExistsFunctionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required matcher, always applied to the JsonExpr compound first.
            /// </summary>
            private IMatcher JsonExprPropMatcher;
            /// <summary>
            /// FormatNode, AsPathName and OnErrorNode are all compounds, so their inner Matchers
            /// use the compound forms of matching.
            /// </summary>
            private OptionMatcher FormatNodePropMatcher;
            private IMatcher PathExpressionPropMatcher;
            private OptionMatcher AsPathNamePropMatcher;
            private OptionMatcher OnErrorNodePropMatcher;

            public Db2JsonExistsFunctionMatcher(IMatcher JsonExprPropMatcher, OptionMatcher FormatNodePropMatcher, IMatcher PathExpressionPropMatcher, OptionMatcher AsPathNamePropMatcher, OptionMatcher OnErrorNodePropMatcher)
            {
                this.JsonExprPropMatcher = JsonExprPropMatcher;
                this.FormatNodePropMatcher = FormatNodePropMatcher;
                this.PathExpressionPropMatcher = PathExpressionPropMatcher;
                this.AsPathNamePropMatcher = AsPathNamePropMatcher;
                this.OnErrorNodePropMatcher = OnErrorNodePropMatcher;

            }
            /// <summary>
            /// Checks the properties in the same order as MultiMatchCompound and stops at the first
            /// failure. A node with FormatNode present but an unspecified FormatNodePropMatcher
            /// fails at the second step, so PathExpression and later properties are never matched.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult csRes;
                if (compound is Db2JsonExistsFunction)
                {
                    IMatchResult csTempRes;
                    Db2JsonExistsFunction c = (Db2JsonExistsFunction)compound;

                    csRes = new MatchResult(true);

                    // JsonExpr's failure is returned as is, ahead of any optional-property check.
                    csTempRes = this.JsonExprPropMatcher.MatchCompound(c.JsonExpr);
                    if (!csTempRes.Success)
                        return csTempRes;

                    csRes = csRes.Combine(csTempRes);

                    if (c.FormatNode.HasValue && FormatNodePropMatcher.Specified)        // 'false' valued Atoms may be absent from the AST
                        csTempRes = this.FormatNodePropMatcher.Matcher.MatchCompound(c.FormatNode.Value);
                    else if (!c.FormatNode.HasValue && !FormatNodePropMatcher.Specified)   // OptionMatchers with no inner Matcher will 'Specified' them.
                        csTempRes = new MatchResult(true);
                    else
                        csTempRes = MatchResult.Fail;

                    if (!csTempRes.Success)
                        return csTempRes;

                    csRes = csRes.Combine(csTempRes);

                    // PathExpression is required and is matched without a HasValue check, between
                    // the two optional groups.
                    csTempRes = this.PathExpressionPropMatcher.MatchCompound(c.PathExpression);
                    if (!csTempRes.Success)
                        return csTempRes;

                    csRes = csRes.Combine(csTempRes);

                    if (c.AsPathName.HasValue && AsPathNamePropMatcher.Specified)        // 'false' valued Atoms may be absent from the AST
                        csTempRes = this.AsPathNamePropMatcher.Matcher.MatchCompound(c.AsPathName.Value);
                    else if (!c.AsPathName.HasValue && !AsPathNamePropMatcher.Specified)   // OptionMatchers with no inner Matcher will 'Specified' them.
                        csTempRes = new MatchResult(true);
                    else
                        csTempRes = MatchResult.Fail;

                    if (!csTempRes.Success)
                        return csTempRes;

                    csRes = csRes.Combine(csTempRes);

                    if (c.OnErrorNode.HasValue && OnErrorNodePropMatcher.Specified)        // 'false' valued Atoms may be absent from the AST
                        csTempRes = this.OnErrorNodePropMatcher.Matcher.MatchCompound(c.OnErrorNode.Value);
                    else if (!c.OnErrorNode.HasValue && !OnErrorNodePropMatcher.Specified)   // OptionMatchers with no inner Matcher will 'Specified' them.
                        csTempRes = new MatchResult(true);
                    else
                        csTempRes = MatchResult.Fail;

                    if (!csTempRes.Success)
                        return csTempRes;

                    csRes = csRes.Combine(csTempRes);
                }
                else
                    csRes = MatchResult.Fail;
                return csRes;
            }

            /// <summary>
            /// Yields every state reached by threading currBs through all five properties, one
            /// nested loop level per property. The variable is named bsIndex here but plays the
            /// same role as bs in the other matchers.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Each loop level overwrites bsIndex with its own element before building the next
                // level's sequence, so each inner sequence starts from the correct state for its
                // branch.
                IMatchResult bsIndex = currBs;
                if (compound is Db2JsonExistsFunction)
                {
                    Db2JsonExistsFunction c = (Db2JsonExistsFunction)compound;
                    // With 2 JsonExpr results, 1 FormatNode result each, and 2 PathExpression
                    // results each, 4 states reach AsPathName before any optional clause can fail.
                    foreach (IMatchResult bsJsonExpr in JsonExprPropMatcher.MultiMatchCompound(c.JsonExpr, bsIndex, ctxt))
                    {
                        IEnumerable<IMatchResult> bsResFormatNode;
                        bsIndex = bsJsonExpr;
                        if (c.FormatNode.HasValue && FormatNodePropMatcher.Specified)        // 'false' valued Atoms may be absent from the AST
                            bsResFormatNode = FormatNodePropMatcher.Matcher.MultiMatchCompound(c.FormatNode.Value, bsIndex, ctxt);
                        else if (!c.FormatNode.HasValue && !FormatNodePropMatcher.Specified)   // OptionMatchers with no inner Matcher will 'Specified' them.
                            bsResFormatNode = MatchResult.SingleElementSequence(bsIndex);
                        else
                            break;

                        foreach (var bsFormatNode in bsResFormatNode)
                        {
                            IEnumerable<IMatchResult> bsResAsPathName;
                            bsIndex = bsFormatNode;

                            // PathExpression is matched inside the FormatNode loop, so it starts
                            // from a state already extended by FormatNode.
                            foreach (var bsPathExpression in PathExpressionPropMatcher.MultiMatchCompound(c.PathExpression, bsIndex, ctxt))
                            {
                                IEnumerable<IMatchResult> bsResOnErrorNode;
                                bsIndex = bsPathExpression;
                                // A HasValue/Specified mismatch on AsPathName or OnErrorNode ends
                                // the whole sequence, even after earlier combinations have been
                                // yielded. Since the check does not depend on the state, it fails
                                // at the first arrival and nothing is yielded.
                                if (c.AsPathName.HasValue && AsPathNamePropMatcher.Specified)        // 'false' valued Atoms may be absent from the AST
                                    bsResAsPathName = AsPathNamePropMatcher.Matcher.MultiMatchCompound(c.AsPathName.Value, bsIndex, ctxt);
                                else if (!c.AsPathName.HasValue && !AsPathNamePropMatcher.Specified)   // OptionMatchers with no inner Matcher will 'Specified' them.
                                    bsResAsPathName = MatchResult.SingleElementSequence(bsIndex);
                                else
                                    yield break;

                                foreach (var bsAsPathName in bsResAsPathName)
                                {
                                    bsIndex = bsAsPathName;

                                    if (c.OnErrorNode.HasValue && OnErrorNodePropMatcher.Specified)        // 'false' valued Atoms may be absent from the AST
                                        bsResOnErrorNode = OnErrorNodePropMatcher.Matcher.MultiMatchCompound(c.OnErrorNode.Value, bsIndex, ctxt);
                                    else if (!c.OnErrorNode.HasValue && !OnErrorNodePropMatcher.Specified)   // OptionMatchers with no inner Matcher will 'Specified' them.
                                        bsResOnErrorNode = MatchResult.SingleElementSequence(bsIndex);
                                    else
                                        yield break;

                                    // The innermost loop yields each full combination as soon as
                                    // it is found, so a caller that stops early leaves the outer
                                    // matchers unvisited.
                                    foreach (var bsOnErrorNode in bsResOnErrorNode)
                                    {
                                        bsIndex = bsOnErrorNode;
                                        yield return bsIndex;
                                    }
                                }
                            }
                        }
                    }                    
                }
            }
            /// <summary>
            /// Writes the type name and then the five property clauses in matching order, joined by
            /// "&amp;", with "@`_.Name` :" before each sub-pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("("); // NestedMatcher
                builder.Append("Db2JsonExistsFunction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.JsonExpr` :"); JsonExprPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FormatNode` :"); FormatNodePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PathExpression` :"); PathExpressionPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsPathName` :"); AsPathNamePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OnErrorNode` :"); OnErrorNodePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a Db2OfDynamicType node by Expr, the optional atoms Is and Not, and the required
        /// TypeList, in that order in all three methods.
        /// </summary>
        public class Db2OfDynamicTypeMatcher : BaseTypeMatcher
        {
            private IMatcher ExprPropMatcher;
            private OptionMatcher IsPropMatcher;
            private OptionMatcher NotPropMatcher;
            private IMatcher TypeListPropMatcher;

            public Db2OfDynamicTypeMatcher(IMatcher ExprPropMatcher, OptionMatcher IsPropMatcher, OptionMatcher NotPropMatcher, IMatcher TypeListPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.IsPropMatcher = IsPropMatcher;
                this.NotPropMatcher = NotPropMatcher;
                this.TypeListPropMatcher = TypeListPropMatcher;

            }
            /// <summary>
            /// Returns Fail for another node type; otherwise checks Expr, Is, Not and TypeList in
            /// turn, returning the first failing result or the Combine of all four with an initial
            /// success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult csRes;
                if (compound is Db2OfDynamicType)
                {
                    IMatchResult csTempRes;
                    Db2OfDynamicType c = (Db2OfDynamicType)compound;

                    csRes = new MatchResult(true);

                    csTempRes = this.ExprPropMatcher.MatchCompound(c.Expr);
                    if (!csTempRes.Success)
                        return csTempRes;

                    csRes = csRes.Combine(csTempRes);

                    // Is and Not are atoms, so when present and specified their values are passed
                    // to MatchAtom; both absent counts as a pass.
                    if (c.Is.HasValue && IsPropMatcher.Specified)        // 'false' valued Atoms may be absent from the AST
                        csTempRes = this.IsPropMatcher.Matcher.MatchAtom(c.Is.Value);
                    else if (!c.Is.HasValue && !IsPropMatcher.Specified)   // OptionMatchers with no inner Matcher will 'Specified' them.
                        csTempRes = new MatchResult(true);
                    else
                        csTempRes = MatchResult.Fail;

                    if (!csTempRes.Success)
                        return csTempRes;

                    csRes = csRes.Combine(csTempRes);

                    if (c.Not.HasValue && NotPropMatcher.Specified)        // 'false' valued Atoms may be absent from the AST
                        csTempRes = this.NotPropMatcher.Matcher.MatchAtom(c.Not.Value);
                    else if (!c.Not.HasValue && !NotPropMatcher.Specified)   // OptionMatchers with no inner Matcher will 'Specified' them.
                        csTempRes = new MatchResult(true);
                    else
                        csTempRes = MatchResult.Fail;

                    if (!csTempRes.Success)
                        return csTempRes;

                    csRes = csRes.Combine(csTempRes);

                    // TypeList is checked last, so a TypeList failure is reported only after the
                    // flags have all passed.
                    csTempRes = this.TypeListPropMatcher.MatchCompound(c.TypeList);
                    if (!csTempRes.Success)
                        return csTempRes;

                    csRes = csRes.Combine(csTempRes);
                }
                else
                    csRes = MatchResult.Fail;
                return csRes;
            }

            /// <summary>
            /// Lazy enumeration over Expr, Is, Not and TypeList. Each level's sequence is built
            /// from the state yielded by the level above.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is Db2OfDynamicType)
                {
                    Db2OfDynamicType c = (Db2OfDynamicType)compound;
                    foreach (IMatchResult bsExpr in ExprPropMatcher.MultiMatchCompound(c.Expr, bs, ctxt))
                    {
                        IEnumerable<IMatchResult> bsResIs;
                        bs = bsExpr;
                        if (c.Is.HasValue && IsPropMatcher.Specified)        // 'false' valued Atoms may be absent from the AST
                            bsResIs = IsPropMatcher.Matcher.MultiMatchAtom(c.Is.Value, bs, ctxt);
                        else if (!c.Is.HasValue && !IsPropMatcher.Specified)   // OptionMatchers with no inner Matcher will 'Specified' them.
                            bsResIs = MatchResult.SingleElementSequence(bs);
                        else
                            break;

                        foreach (var bsIs in bsResIs)
                        {
                            IEnumerable<IMatchResult> bsResNot;
                            bs = bsIs;

                            if (c.Not.HasValue && NotPropMatcher.Specified)        // 'false' valued Atoms may be absent from the AST
                                bsResNot = NotPropMatcher.Matcher.MultiMatchAtom(c.Not.Value, bs, ctxt);
                            else if (!c.Not.HasValue && !NotPropMatcher.Specified)   // OptionMatchers with no inner Matcher will 'Specified' them.
                                bsResNot = MatchResult.SingleElementSequence(bs);
                            else
                                yield break;

                            foreach (var bsNot in bsResNot)
                            {
                                bs = bsNot;

                                // TypeList results are yielded directly, so the count of yielded
                                // states is the product of the counts at each level, counting a
                                // pass-through optional level as one.
                                foreach (var bsRes in TypeListPropMatcher.MultiMatchCompound(c.TypeList, bs, ctxt))
                                {
                                    bs = bsRes;
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes "(Db2OfDynamicType _: (" then the four property clauses joined by "&amp;" and
            /// two closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("("); // NestedMatcher
                builder.Append("Db2OfDynamicType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :"); ExprPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Is` :"); IsPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Not` :"); NotPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TypeList` :"); TypeListPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a Db2OnErrorClause node by its single Keyword atom.
        /// </summary>
        public class Db2OnErrorClauseMatcher : BaseTypeMatcher
        {
            private IMatcher KeywordPropMatcher;
            public Db2OnErrorClauseMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
            /// <summary>
            /// With only one property, the result is MatchResult.Fail for another type, Keyword's
            /// own failure, or the seed success combined with Keyword's result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult csRes;
                if (compound is Db2OnErrorClause)
                {
                    IMatchResult csTempRes;
                    Db2OnErrorClause c = (Db2OnErrorClause)compound;

                    csRes = new MatchResult(true);

                    csTempRes = this.KeywordPropMatcher.MatchAtom(c.Keyword);
                    if (!csTempRes.Success)
                        return csTempRes;

                    csRes = csRes.Combine(csTempRes);
                }
                else
                    csRes = MatchResult.Fail;
                return csRes;
            }

            /// <summary>
            /// Yields one state per Keyword match result starting from currBs; a node of another
            /// type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is Db2OnErrorClause)
                {
                    Db2OnErrorClause c = (Db2OnErrorClause)compound;
                    foreach (IMatchResult bsKeyword in KeywordPropMatcher.MultiMatchAtom(c.Keyword, bs, ctxt))
                    {
                        bs = bsKeyword;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// For a keyword sub-pattern K the output is "(Db2OnErrorClause _: ((@`_.Keyword`
            /// :K)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("("); // NestedMatcher
                builder.Append("Db2OnErrorClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :"); KeywordPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a Db2PreviousValueExpr node by its QualifedName compound.
        /// </summary>
        public class Db2PreviousValueExprMatcher : BaseTypeMatcher
        {
            private IMatcher QualifedNamePropMatcher;
            public Db2PreviousValueExprMatcher(IMatcher QualifedNamePropMatcher)
            {
                this.QualifedNamePropMatcher = QualifedNamePropMatcher;
            }
            /// <summary>
            /// QualifedName's failure is returned directly; otherwise the seed success is combined
            /// with its result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult csRes;
                if (compound is Db2PreviousValueExpr)
                {
                    IMatchResult csTempRes;
                    Db2PreviousValueExpr c = (Db2PreviousValueExpr)compound;

                    csRes = new MatchResult(true);

                    csTempRes = this.QualifedNamePropMatcher.MatchCompound(c.QualifedName);
                    if (!csTempRes.Success)
                        return csTempRes;

                    csRes = csRes.Combine(csTempRes);
                }
                else
                    csRes = MatchResult.Fail;
                return csRes;
            }

            /// <summary>
            /// Passes every QualifedName result through unchanged, so this matcher yields exactly
            /// as many states as the name matcher does.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is Db2PreviousValueExpr)
                {
                    Db2PreviousValueExpr c = (Db2PreviousValueExpr)compound;
                    foreach (IMatchResult bsName in QualifedNamePropMatcher.MultiMatchCompound(c.QualifedName, bs, ctxt))
                    {
                        bs = bsName;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Writes a single property clause for QualifedName inside the usual type wrapper.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("("); // NestedMatcher
                builder.Append("Db2PreviousValueExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.QualifedName` :"); QualifedNamePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a Db2RowChangeExpression node by a Keyword atom and a TableDesignator compound,
        /// both required.
        /// </summary>
        public class Db2RowChangeExpressionMatcher : BaseTypeMatcher
        {
            private IMatcher KeywordPropMatcher;
            private IMatcher TableDesignatorPropMatcher;
            public Db2RowChangeExpressionMatcher(IMatcher KeywordPropMatcher, IMatcher TableDesignatorPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.TableDesignatorPropMatcher = TableDesignatorPropMatcher;
            }
            /// <summary>
            /// Keyword is checked first, so a node that fails on both properties returns the
            /// Keyword failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult csRes;
                if (compound is Db2RowChangeExpression)
                {
                    IMatchResult csTempRes;
                    Db2RowChangeExpression c = (Db2RowChangeExpression)compound;

                    csRes = new MatchResult(true);

                    csTempRes = this.KeywordPropMatcher.MatchAtom(c.Keyword);
                    if (!csTempRes.Success)
                        return csTempRes;

                    csRes = csRes.Combine(csTempRes);

                    // Reached only after Keyword has passed; the TableDesignator result is folded
                    // into csRes only if it also succeeds.
                    csTempRes = this.TableDesignatorPropMatcher.MatchCompound(c.TableDesignator);
                    if (!csTempRes.Success)
                        return csTempRes;

                    csRes = csRes.Combine(csTempRes);
                }
                else
                    csRes = MatchResult.Fail;
                return csRes;
            }

            /// <summary>
            /// Yields each state from matching Keyword and then TableDesignator. If Keyword yields
            /// 2 states and TableDesignator yields 3 for each, the caller receives 6, grouped by
            /// Keyword state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is Db2RowChangeExpression)
                {
                    Db2RowChangeExpression c = (Db2RowChangeExpression)compound;
                    foreach (IMatchResult bsKeyword in KeywordPropMatcher.MultiMatchAtom(c.Keyword, bs, ctxt))
                    {
                        bs = bsKeyword;

                        // TableDesignator starts from the state after Keyword, so it can depend on
                        // whatever the Keyword match recorded in that state.
                        foreach (IMatchResult bsTableDesignator in TableDesignatorPropMatcher.MultiMatchCompound(c.TableDesignator, bs, ctxt))
                        {
                            bs = bsTableDesignator;
                            yield return bs;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the Keyword and TableDesignator clauses, in matching order and joined by
            /// "&amp;", inside the type wrapper.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("("); // NestedMatcher
                builder.Append("Db2RowChangeExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :"); KeywordPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableDesignator` :"); TableDesignatorPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
