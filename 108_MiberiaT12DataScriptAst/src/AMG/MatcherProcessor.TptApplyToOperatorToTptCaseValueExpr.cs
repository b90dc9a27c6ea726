/*
 * Matchers that test whether syntax tree nodes of particular script types fit a pattern, using one
 * sub-matcher for each property they check. Match checks the node's runtime type and then runs
 * each property's sub-matcher in a fixed order. It returns the first failing sub-result unchanged;
 * if all pass, it combines the successes into one result. MultiMatchCompound does the same work
 * lazily: it passes the current binding result from one property matcher into the next and yields
 * every combination the nested enumerations produce. GenerateMatchinePattern writes a text pattern
 * that names the node type and has one "@`_.Prop` :" clause per property, joined by "&".
 */
using System;
using System.Text;
using System.Collections.Immutable;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using T = Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.T12Data.Script.Ast;

namespace Miberia.T12Data.Script.Ast.AMG
{
    using Miberia.T12Data.Sql.Ast;
    using Miberia.T12Data.Script.Ast;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        /// <summary>
        /// matcher for build-in type TdsTptApplyToOperator
        /// </summary>
        public partial class TdsTptApplyToOperatorMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks the runtime type first, then the DmlExprSequence option and then the
            /// OperatorSpec choice, in that order. The first sub-result that fails is returned as
            /// it is, so the caller sees that sub-matcher's own failure result rather than a
            /// generic one.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdsTptApplyToOperator)
                {
                    var typed = (TdsTptApplyToOperator)compound;
                    // Starts from a successful result so that each passing property can be
                    // combined into it. When nothing fails, this seed combined with the two
                    // property sub-results is what Match returns.
                    var result = new MatchResult(true);
                    IMatchResult subresult;
                    // match equality to DmlExprSequence property
                    if (typed.DmlExprSequence.HasValue && DmlExprSequencePropMatcher.Specified)
                    {
                        // The node holds a value and the option matcher is specified, so the
                        // stored value is handed to the wrapped matcher, which alone decides the
                        // outcome.
                        subresult = DmlExprSequencePropMatcher.Matcher.MatchCompound(typed.DmlExprSequence.Value);
                    }
                    else if (!typed.DmlExprSequence.HasValue && !DmlExprSequencePropMatcher.Specified)
                    {
                        // An absent value matches an unspecified option. This gives a plain
                        // success that contributes nothing of its own when combined.
                        subresult = new MatchResult(true);
                    }
                    else
                    {
                        // Presence and specification disagree, so the match fails. For example, a
                        // node whose DmlExprSequence has a value fails against a matcher whose
                        // option is not specified, and a node without one fails against a
                        // specified option.
                        subresult = MatchResult.Fail;
                    }
                    // Stops at the first failing property, so OperatorSpec is never examined once
                    // DmlExprSequence has failed.
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                    // match equality to OperatorSpec property
                    if (typed.OperatorSpec.Kind == OperatorSpecPropMatcher.Kind)
                    {
                        // Reached only when the node's alternative number equals the one the
                        // choice matcher holds. That number then picks which of Value1 or Value2
                        // is read, so only the alternative the node actually uses is passed to the
                        // inner matcher.
                        if (typed.OperatorSpec.Kind == 1)
                        {
                            subresult = OperatorSpecPropMatcher.Matcher.MatchCompound(typed.OperatorSpec.Value1);
                        }
                        else if (typed.OperatorSpec.Kind == 2)
                        {
                            subresult = OperatorSpecPropMatcher.Matcher.MatchCompound(typed.OperatorSpec.Value2);
                        }
                        else
                        {
                            // A shared alternative number other than 1 or 2 has no value that can
                            // be tested here, so the match fails.
                            subresult = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        // Differing alternative numbers fail at once. For example, a node holding
                        // alternative 2 never matches a matcher set for alternative 1, whatever
                        // its inner matcher would say about the value.
                        subresult = MatchResult.Fail;
                    }
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                    
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }


            /// <summary>
            /// Enumerates every way the node can match, starting from the binding result currBs.
            /// Each property matcher receives the result produced by the previous one, so bindings
            /// made while matching DmlExprSequence are visible when OperatorSpec is matched. A node
            /// of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TdsTptApplyToOperator)
                {
                    var typed = (TdsTptApplyToOperator)compound;
                    // unfold DmlExprSequence property
                    IEnumerable<IMatchResult> DmlExprSequence;
                    // Uses the same presence rules as Match: a present value with a specified
                    // option is expanded by the inner matcher, absent with unspecified passes
                    // through, and any other combination ends the enumeration.
                    if (typed.DmlExprSequence.HasValue && DmlExprSequencePropMatcher.Specified)
                    {
                        DmlExprSequence = DmlExprSequencePropMatcher.Matcher.MultiMatchCompound(typed.DmlExprSequence.Value, result, ctxt);
                    }
                    else if (!typed.DmlExprSequence.HasValue && !DmlExprSequencePropMatcher.Specified)
                    {
                        // Absent and unspecified, so the incoming result passes through unchanged
                        // as a one-item sequence. This lets the loop below still run exactly once.
                        DmlExprSequence = MatchResult.SingleElementSequence(result);
                    }
                    else
                    {
                        // A presence mismatch ends the enumeration before any result is yielded.
                        yield break;
                    }
                    // Each way DmlExprSequence matched becomes the starting result for
                    // OperatorSpec. For example, 2 results here with 3 OperatorSpec results each
                    // give up to 6 yielded matches.
                    foreach (var DmlExprSequence_ in DmlExprSequence)
                    {
                        result = DmlExprSequence_;
                        // unfold OperatorSpec property
                        IEnumerable<IMatchResult> OperatorSpec;
                        // The alternative check depends only on the node and the matcher, not on
                        // the loop variable. When it fails, the yield break below runs on the
                        // first pass, before anything is yielded, and ends the whole enumeration
                        // rather than only skipping this branch.
                        if (typed.OperatorSpec.Kind == OperatorSpecPropMatcher.Kind)
                        {
                            if (typed.OperatorSpec.Kind == 1)
                            {
                                // The current result is passed in when this call is made, so each
                                // outer result starts its own inner enumeration with its own
                                // bindings.
                                OperatorSpec = OperatorSpecPropMatcher.Matcher.MultiMatchCompound(typed.OperatorSpec.Value1, result, ctxt);
                            }
                            else if (typed.OperatorSpec.Kind == 2)
                            {
                                OperatorSpec = OperatorSpecPropMatcher.Matcher.MultiMatchCompound(typed.OperatorSpec.Value2, result, ctxt);
                            }
                            else
                            {
                                yield break;
                            }
                        }
                        else
                        {
                            yield break;
                        }
                        // Each OperatorSpec result was started from the DmlExprSequence result of
                        // this pass, so it already carries both properties' bindings and is
                        // yielded as a complete match.
                        foreach (var OperatorSpec_ in OperatorSpec)
                        {
                            result = OperatorSpec_;
                            yield return result;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the pattern text with the properties in the same order Match checks them. For
            /// example, with sub-patterns A and B it appends "(TdsTptApplyToOperator _:
            /// ((@`_.DmlExprSequence` :A)&amp;(@`_.OperatorSpec` :B)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTptApplyToOperator _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DmlExprSequence` :");
                // The sub-matcher appends its own pattern straight into the same builder, so
                // nested matchers produce one nested string without any intermediate copies.
                this.DmlExprSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OperatorSpec` :");
                this.OperatorSpecPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// matcher for build-in type TdsTptArraySupport
        /// </summary>
        public class TdsTptArraySupportMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the OnOff value, which is tested as an atom rather than as a compound
            /// node.
            /// </summary>
            private IMatcher OnOffPropMatcher;
            public TdsTptArraySupportMatcher(IMatcher OnOffPropMatcher)
            {
                this.OnOffPropMatcher = OnOffPropMatcher;
            }
            /// <summary>
            /// Succeeds only for a TdsTptArraySupport node whose OnOff atom satisfies the
            /// sub-matcher. A failing sub-result is returned unchanged.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdsTptArraySupport)
                {
                    var typed = (TdsTptArraySupport)compound;
                    var result = new MatchResult(true);
                    IMatchResult subresult;
                    // match equality to OnOff property
                    subresult = OnOffPropMatcher.MatchAtom(typed.OnOff);
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                    
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }


            /// <summary>
            /// Yields one result for each way the OnOff atom matches, each starting from currBs. A
            /// node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TdsTptArraySupport)
                {
                    var typed = (TdsTptArraySupport)compound;
                    // unfold OnOff property
                    foreach (var OnOff in OnOffPropMatcher.MultiMatchAtom(typed.OnOff, result, ctxt))
                    {
                        result = OnOff;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// Appends a single property clause. For example, with sub-pattern X the output is
            /// "(TdsTptArraySupport _: ((@`_.OnOff` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTptArraySupport _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OnOff` :");
                this.OnOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// matcher for build-in type TdsTptAsDeferred
        /// </summary>
        public class TdsTptAsDeferredMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Takes no sub-matchers because no properties of this type are tested.
            /// </summary>
            public TdsTptAsDeferredMatcher()
            {
            }
            /// <summary>
            /// The runtime type alone decides the outcome: every TdsTptAsDeferred node succeeds and
            /// every other node fails.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdsTptAsDeferred)
                {
                    var typed = (TdsTptAsDeferred)compound;
                    var result = new MatchResult(true);
                    
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }


            /// <summary>
            /// For the right type, yields currBs exactly once with no bindings added; for any other
            /// type it yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TdsTptAsDeferred)
                {
                    var typed = (TdsTptAsDeferred)compound;
                    yield return result;
                }
                else
                {
                    yield break;
                }
            }
            /// <summary>
            /// With no properties to test, the pattern is only "(TdsTptAsDeferred _)", with no
            /// colon or property clause.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTptAsDeferred _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// matcher for build-in type TdsTptAttributeAssignment
        /// </summary>
        public class TdsTptAttributeAssignmentMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// AttributeName and Value are matched as compound nodes, while Equals is matched as an
            /// atom.
            /// </summary>
            private IMatcher AttributeNamePropMatcher;
            private IMatcher EqualsPropMatcher;
            private IMatcher ValuePropMatcher;
            public TdsTptAttributeAssignmentMatcher(IMatcher AttributeNamePropMatcher, IMatcher EqualsPropMatcher, IMatcher ValuePropMatcher)
            {
                this.AttributeNamePropMatcher = AttributeNamePropMatcher;
                this.EqualsPropMatcher = EqualsPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
            }
            /// <summary>
            /// Tests AttributeName, Equals and Value in that order and returns at the first
            /// failure, so later properties are not visited once an earlier one has failed.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdsTptAttributeAssignment)
                {
                    var typed = (TdsTptAttributeAssignment)compound;
                    var result = new MatchResult(true);
                    IMatchResult subresult;
                    // match equality to AttributeName property
                    subresult = AttributeNamePropMatcher.MatchCompound(typed.AttributeName);
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                    // match equality to Equals property
                    subresult = EqualsPropMatcher.MatchAtom(typed.Equals);
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                    // match equality to Value property
                    subresult = ValuePropMatcher.MatchCompound(typed.Value);
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                    
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }


            /// <summary>
            /// Uses three nested enumerations. Every Value result is started from the Equals result
            /// that contains it, and that Equals result was started from an AttributeName result.
            /// An inner sequence that is empty drops only that branch, and the outer loops
            /// continue.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TdsTptAttributeAssignment)
                {
                    var typed = (TdsTptAttributeAssignment)compound;
                    // unfold AttributeName property
                    foreach (var AttributeName in AttributeNamePropMatcher.MultiMatchCompound(typed.AttributeName, result, ctxt))
                    {
                        // Resetting result from the outer loop variable on each pass stops
                        // bindings from the previous branch's inner loops from carrying over into
                        // the next branch.
                        result = AttributeName;
                        // unfold Equals property
                        foreach (var Equals in EqualsPropMatcher.MultiMatchAtom(typed.Equals, result, ctxt))
                        {
                            result = Equals;
                            // unfold Value property
                            foreach (var Value in ValuePropMatcher.MultiMatchCompound(typed.Value, result, ctxt))
                            {
                                result = Value;
                                yield return result;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Appends three clauses joined by "&amp;". For example, with sub-patterns A, B and C
            /// the output is "(TdsTptAttributeAssignment _: ((@`_.AttributeName`
            /// :A)&amp;(@`_.Equals` :B)&amp;(@`_.Value` :C)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTptAttributeAssignment _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AttributeName` :");
                this.AttributeNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Equals` :");
                this.EqualsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// matcher for build-in type TdsTptAttributeAssignmentList
        /// </summary>
        public class TdsTptAttributeAssignmentListMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Attribute is matched as an atom. AttributesList is matched by a sequence matcher
            /// over TdsTptAttributeDeclarationType items.
            /// </summary>
            private IMatcher AttributePropMatcher;
            private ISeqMatcher<TdsTptAttributeDeclarationType> AttributesListPropMatcher;
            public TdsTptAttributeAssignmentListMatcher(IMatcher AttributePropMatcher, ISeqMatcher<TdsTptAttributeDeclarationType> AttributesListPropMatcher)
            {
                this.AttributePropMatcher = AttributePropMatcher;
                this.AttributesListPropMatcher = AttributesListPropMatcher;
            }
            /// <summary>
            /// Checks the Attribute atom first and then the whole list. A failure in either is
            /// returned unchanged.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdsTptAttributeAssignmentList)
                {
                    var typed = (TdsTptAttributeAssignmentList)compound;
                    var result = new MatchResult(true);
                    IMatchResult subresult;
                    // match equality to Attribute property
                    subresult = AttributePropMatcher.MatchAtom(typed.Attribute);
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                    // match equality to AttributesList property
                    subresult = AttributesListPropMatcher.Match(0, typed.AttributesList);
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                    
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }


            /// <summary>
            /// Each Attribute result seeds the sequence matcher's MultiMatch, which may yield
            /// several results for the same list. Every one of those results is yielded as a full
            /// match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TdsTptAttributeAssignmentList)
                {
                    var typed = (TdsTptAttributeAssignmentList)compound;
                    // unfold Attribute property
                    foreach (var Attribute in AttributePropMatcher.MultiMatchAtom(typed.Attribute, result, ctxt))
                    {
                        result = Attribute;
                        // unfold AttributesList property
                        foreach (var AttributesList in AttributesListPropMatcher.MultiMatch(0, typed.AttributesList, result, ctxt))
                        {
                            result = AttributesList;
                            yield return result;
                        }
                    }
                }
            }
            /// <summary>
            /// Appends clauses for Attribute and AttributesList joined by "&amp;". The sequence
            /// matcher writes its own part of the pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTptAttributeAssignmentList _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Attribute` :");
                this.AttributePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AttributesList` :");
                this.AttributesListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// matcher for build-in type TdsTptAttributeDeclarationType
        /// </summary>
        public class TdsTptAttributeDeclarationTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the AttributeName compound, the only property this type is tested on.
            /// </summary>
            private IMatcher AttributeNamePropMatcher;
            public TdsTptAttributeDeclarationTypeMatcher(IMatcher AttributeNamePropMatcher)
            {
                this.AttributeNamePropMatcher = AttributeNamePropMatcher;
            }
            /// <summary>
            /// Succeeds exactly when the node has the right type and its AttributeName passes the
            /// sub-matcher.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdsTptAttributeDeclarationType)
                {
                    var typed = (TdsTptAttributeDeclarationType)compound;
                    var result = new MatchResult(true);
                    IMatchResult subresult;
                    // match equality to AttributeName property
                    subresult = AttributeNamePropMatcher.MatchCompound(typed.AttributeName);
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                    
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }


            /// <summary>
            /// Yields one result for each way AttributeName matches, starting from currBs. A node
            /// of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TdsTptAttributeDeclarationType)
                {
                    var typed = (TdsTptAttributeDeclarationType)compound;
                    // unfold AttributeName property
                    foreach (var AttributeName in AttributeNamePropMatcher.MultiMatchCompound(typed.AttributeName, result, ctxt))
                    {
                        result = AttributeName;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// For example, with sub-pattern A the output is "(TdsTptAttributeDeclarationType _:
            /// ((@`_.AttributeName` :A)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTptAttributeDeclarationType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AttributeName` :");
                this.AttributeNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// matcher for build-in type TdsTptBracketCount
        /// </summary>
        public class TdsTptBracketCountMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Choice matcher that holds the alternative number it accepts and a matcher for that
            /// alternative's value.
            /// </summary>
            private ChoiceMatcher InstanceCountPropMatcher;
            public TdsTptBracketCountMatcher(ChoiceMatcher InstanceCountPropMatcher)
            {
                this.InstanceCountPropMatcher = InstanceCountPropMatcher;
            }
            /// <summary>
            /// InstanceCount must hold the same alternative number as the matcher, and that number
            /// must be 1 or 2. The value for that alternative is then matched as a compound.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdsTptBracketCount)
                {
                    var typed = (TdsTptBracketCount)compound;
                    var result = new MatchResult(true);
                    IMatchResult subresult;
                    // match equality to InstanceCount property
                    if (typed.InstanceCount.Kind == InstanceCountPropMatcher.Kind)
                    {
                        if (typed.InstanceCount.Kind == 1)
                        {
                            subresult = InstanceCountPropMatcher.Matcher.MatchCompound(typed.InstanceCount.Value1);
                        }
                        else if (typed.InstanceCount.Kind == 2)
                        {
                            subresult = InstanceCountPropMatcher.Matcher.MatchCompound(typed.InstanceCount.Value2);
                        }
                        else
                        {
                            subresult = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        // For example, a node holding alternative 1 tested against a matcher for
                        // alternative 2 fails here without its value being looked at.
                        subresult = MatchResult.Fail;
                    }
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                    
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }


            /// <summary>
            /// A mismatched alternative number, or one other than 1 or 2, ends the enumeration with
            /// no results. Otherwise every result from the selected value's multi-match is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TdsTptBracketCount)
                {
                    var typed = (TdsTptBracketCount)compound;
                    // unfold InstanceCount property
                    IEnumerable<IMatchResult> InstanceCount;
                    if (typed.InstanceCount.Kind == InstanceCountPropMatcher.Kind)
                    {
                        if (typed.InstanceCount.Kind == 1)
                        {
                            InstanceCount = InstanceCountPropMatcher.Matcher.MultiMatchCompound(typed.InstanceCount.Value1, result, ctxt);
                        }
                        else if (typed.InstanceCount.Kind == 2)
                        {
                            InstanceCount = InstanceCountPropMatcher.Matcher.MultiMatchCompound(typed.InstanceCount.Value2, result, ctxt);
                        }
                        else
                        {
                            yield break;
                        }
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (var InstanceCount_ in InstanceCount)
                    {
                        result = InstanceCount_;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// Appends a single InstanceCount clause; the choice matcher writes its own part of the
            /// pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTptBracketCount _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.InstanceCount` :");
                this.InstanceCountPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// matcher for build-in type TdsTptCaseDmlExpr
        /// </summary>
        public class TdsTptCaseDmlExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Searchcondition and Expression are required compound properties, each with a plain
            /// matcher.
            /// </summary>
            private IMatcher SearchconditionPropMatcher;
            private IMatcher ExpressionPropMatcher;
            /// <summary>
            /// Else and ElseExpression are optional and go through option matchers. Else is matched
            /// as an atom and ElseExpression as a compound.
            /// </summary>
            private OptionMatcher ElsePropMatcher;
            private OptionMatcher ElseExpressionPropMatcher;
            public TdsTptCaseDmlExprMatcher(IMatcher SearchconditionPropMatcher, IMatcher ExpressionPropMatcher, OptionMatcher ElsePropMatcher, OptionMatcher ElseExpressionPropMatcher)
            {
                this.SearchconditionPropMatcher = SearchconditionPropMatcher;
                this.ExpressionPropMatcher = ExpressionPropMatcher;
                this.ElsePropMatcher = ElsePropMatcher;
                this.ElseExpressionPropMatcher = ElseExpressionPropMatcher;
            }
            /// <summary>
            /// Checks the four properties in order. Each optional property passes when its value is
            /// present and the option is specified (the inner matcher then decides), or when both
            /// are absent. It fails when presence and specification differ.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdsTptCaseDmlExpr)
                {
                    var typed = (TdsTptCaseDmlExpr)compound;
                    var result = new MatchResult(true);
                    IMatchResult subresult;
                    // match equality to Searchcondition property
                    subresult = SearchconditionPropMatcher.MatchCompound(typed.Searchcondition);
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                    // match equality to Expression property
                    subresult = ExpressionPropMatcher.MatchCompound(typed.Expression);
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                    // match equality to Else property
                    if (typed.Else.HasValue && ElsePropMatcher.Specified)
                    {
                        subresult = ElsePropMatcher.Matcher.MatchAtom(typed.Else.Value);
                    }
                    else if (!typed.Else.HasValue && !ElsePropMatcher.Specified)
                    {
                        subresult = new MatchResult(true);
                    }
                    else
                    {
                        // For example, a node whose Else has a value fails here against an
                        // unspecified Else option, before ElseExpression is looked at.
                        subresult = MatchResult.Fail;
                    }
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                    // match equality to ElseExpression property
                    if (typed.ElseExpression.HasValue && ElseExpressionPropMatcher.Specified)
                    {
                        subresult = ElseExpressionPropMatcher.Matcher.MatchCompound(typed.ElseExpression.Value);
                    }
                    else if (!typed.ElseExpression.HasValue && !ElseExpressionPropMatcher.Specified)
                    {
                        subresult = new MatchResult(true);
                    }
                    else
                    {
                        subresult = MatchResult.Fail;
                    }
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                    
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Has four nested levels, one per property, in the same order as Match. The Else and
            /// ElseExpression presence checks depend only on the node and the matchers, not on the
            /// loop variables. So when one of them fails, its yield break runs on the first pass
            /// through the enclosing loops and ends the enumeration before anything is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TdsTptCaseDmlExpr)
                {
                    var typed = (TdsTptCaseDmlExpr)compound;
                    // unfold Searchcondition property
                    foreach (var Searchcondition in SearchconditionPropMatcher.MultiMatchCompound(typed.Searchcondition, result, ctxt))
                    {
                        result = Searchcondition;
                        // unfold Expression property
                        foreach (var Expression in ExpressionPropMatcher.MultiMatchCompound(typed.Expression, result, ctxt))
                        {
                            result = Expression;
                            // unfold Else property
                            IEnumerable<IMatchResult> Else;
                            if (typed.Else.HasValue && ElsePropMatcher.Specified)
                            {
                                Else = ElsePropMatcher.Matcher.MultiMatchAtom(typed.Else.Value, result, ctxt);
                            }
                            else if (!typed.Else.HasValue && !ElsePropMatcher.Specified)
                            {
                                // An unspecified and absent Else passes the current result through
                                // as a single item, so the ElseExpression level still runs once.
                                Else = MatchResult.SingleElementSequence(result);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (var Else_ in Else)
                            {
                                result = Else_;
                                // unfold ElseExpression property
                                IEnumerable<IMatchResult> ElseExpression;
                                if (typed.ElseExpression.HasValue && ElseExpressionPropMatcher.Specified)
                                {
                                    ElseExpression = ElseExpressionPropMatcher.Matcher.MultiMatchCompound(typed.ElseExpression.Value, result, ctxt);
                                }
                                else if (!typed.ElseExpression.HasValue && !ElseExpressionPropMatcher.Specified)
                                {
                                    // Same pass-through for an absent and unspecified
                                    // ElseExpression, so the Else result reaches the yield
                                    // unchanged.
                                    ElseExpression = MatchResult.SingleElementSequence(result);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (var ElseExpression_ in ElseExpression)
                                {
                                    result = ElseExpression_;
                                    // Each yielded result carries bindings from all four levels,
                                    // because every level was started from the result of the level
                                    // above.
                                    yield return result;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Appends four clauses joined by "&amp;", in the order Searchcondition, Expression,
            /// Else, ElseExpression. Option matchers write their own part of the pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTptCaseDmlExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Searchcondition` :");
                this.SearchconditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Else` :");
                this.ElsePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ElseExpression` :");
                this.ElseExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// matcher for build-in type TdsTptCaseValueExpr
        /// </summary>
        public partial class TdsTptCaseValueExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matches the WhenThen items as a sequence of TdsTptCaseWhenThen nodes.
            /// </summary>
            private ISeqMatcher<TdsTptCaseWhenThen> WhenThenPropMatcher;
            /// <summary>
            /// Else is matched through an option matcher. In the other matchers here, an option
            /// matcher passes only when its Specified flag agrees with whether the node holds a
            /// value.
            /// </summary>
            private OptionMatcher ElsePropMatcher;
            public TdsTptCaseValueExprMatcher(ISeqMatcher<TdsTptCaseWhenThen> WhenThenPropMatcher, OptionMatcher ElsePropMatcher)
            {
                this.WhenThenPropMatcher = WhenThenPropMatcher;
                this.ElsePropMatcher = ElsePropMatcher;
            }
        }
    }
}
