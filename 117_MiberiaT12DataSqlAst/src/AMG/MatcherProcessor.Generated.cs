/*
 * Matches syntax tree nodes against patterns. Each nested matcher class accepts one node type and
 * checks that node's properties with child matchers held in its members. Match tests the
 * properties in a fixed order and returns the first failing child result; otherwise it folds every
 * child result into one that started as a plain success. MultiMatchCompound lists every way the
 * node can match: each result yielded for one property is passed as the starting state to the
 * matcher for the next property, so alternatives multiply like nested loops.
 * GenerateMatchinePattern writes the same structure as text, joining the property patterns with an
 * ampersand.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;

using Zenletia.Common.AST;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        /// <summary>
        /// Matcher for <see cref="TdAtTimeZone"/> instances.        
        /// not Comparable not Strict path TdAtTimeZone -&gt; TdAtTimeZone not SemiUserDefined
        /// </summary>
        public partial class TdAtTimeZoneMatcher :
            BaseTypeMatcher
        {
            /// <inheritdoc />
            public override IMatchResult Match(ICompound compound)
            {
                // The type test is the gate for the whole match. A node of any other type falls
                // through to MatchResult.Fail below, and so does a null compound, because an is
                // test is false for null.
                if (compound is TdAtTimeZone)
                {
                    var actual = (TdAtTimeZone)compound;
                    // The accumulator starts as an empty success, so combining it with the single
                    // property result gives that property's result merged into a success.
                    IMatchResult result = new MatchResult(true);
                    {
                        // AtTimeZoneValuePropMatcher is not assigned anywhere in this class body.
                        // The member it reads must be set before Match runs.
                        var _bs = this.AtTimeZoneValuePropMatcher.MatchCompound(actual.AtTimeZoneValue);
                        if (!_bs.Success)
                        {
                            // The child's own failing result is returned unchanged rather than
                            // MatchResult.Fail. The caller therefore sees whatever the child
                            // matcher reported.
                            return _bs;
                        }
                        // Reached only when the child succeeded. The merged result is what the
                        // method returns.
                        result = result.Combine(_bs);
                    }
                    return result;
                }
                // A wrong node type is a plain failure with no child matcher consulted.
                return MatchResult.Fail;
            }

            /// <inheritdoc />
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // currBs is the state the caller has built up so far. It is threaded into the
                // child enumeration, so each yielded result extends the caller's state rather than
                // starting fresh.
                var result = currBs;
                // Unlike Match, a wrong type yields an empty sequence here rather than a failure
                // result. Callers read "no results" as "no match".
                if (compound is TdAtTimeZone)
                {
                    var actual = (TdAtTimeZone)compound;
                    // Each alternative the child yields becomes one alternative for this node. If
                    // the child yields none, this node yields none.
                    foreach (IMatchResult _bs in this.AtTimeZoneValuePropMatcher.MultiMatchCompound(actual.AtTimeZoneValue, result, ctxt))
                    {
                        result = _bs;
                        yield return result;
                    }
                }
            }

            /// <inheritdoc />
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With a child pattern P, the appends below produce "(TdAtTimeZone _:
                // ((@`_.AtTimeZoneValue` :P)))". The parentheses must stay balanced with the three
                // closing appends at the end.
                builder.Append("(");
                builder.Append("TdAtTimeZone " + "_");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.AtTimeZoneValue` :");
                    // The child writes its pattern straight into the same builder, so nested
                    // matchers produce one continuous string.
                    this.AtTimeZoneValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for <see cref="TdCast"/> instances.        
        /// not Comparable not Strict path TdCast -&gt; TdCast not SemiUserDefined
        /// </summary>
        public class TdCastMatcher :
            BaseTypeMatcher
        {

            #region Constructors
            /// <summary>
            /// Creates a new matcher instance.
            /// </summary>
            /// <param name="ExprPropMatcher">Matcher for this node's count <see cref="TdCast.Expr"/> valued property.</param>
            /// <param name="CastArgumentPropMatcher">Matcher for this node's count <see cref="TdCast.CastArgument"/> valued property.</param>
            public TdCastMatcher(IMatcher ExprPropMatcher,IMatcher CastArgumentPropMatcher)
            {
                // The two child matchers are stored as given. Match and MultiMatchCompound
                // dereference them without a null check, so both must be non-null before matching.
                this.ExprPropMatcher = ExprPropMatcher;
                this.CastArgumentPropMatcher = CastArgumentPropMatcher;
            }
            #endregion

            /// <summary>
            /// Checks the Expr property. It is consulted first in Match, MultiMatchCompound and the
            /// generated pattern.
            /// </summary>
            private IMatcher ExprPropMatcher;
            /// <summary>
            /// Checks the CastArgument property. It is consulted second, after Expr.
            /// </summary>
            private IMatcher CastArgumentPropMatcher;
            /// <inheritdoc />
            public override IMatchResult Match(ICompound compound)
            {
                // Any compound that is not a TdCast, including null, goes straight to
                // MatchResult.Fail.
                if (compound is TdCast)
                {
                    var actual = (TdCast)compound;
                    // The starting success is what each property result is combined into.
                    IMatchResult result = new MatchResult(true);
                    {
                        // Expr is checked before CastArgument. If Expr fails, CastArgument is
                        // never evaluated, so any work it does does not happen.
                        var _bs = this.ExprPropMatcher.MatchCompound(actual.Expr);
                        if (!_bs.Success)
                        {
                            // The first failing child result is the method's result. Later
                            // properties do not get to add to it.
                            return _bs;
                        }
                        result = result.Combine(_bs);
                    }
                    {
                        // Runs only when Expr succeeded. Its result is combined after Expr's, so
                        // the order of combination follows the property order.
                        var _bs = this.CastArgumentPropMatcher.MatchCompound(actual.CastArgument);
                        if (!_bs.Success)
                        {
                            return _bs;
                        }
                        result = result.Combine(_bs);
                    }
                    // Reached only when both properties succeeded.
                    return result;
                }
                return MatchResult.Fail;
            }

            /// <inheritdoc />
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // result carries the caller's state into the first property matcher.
                var result = currBs;
                if (compound is TdCast)
                {
                    var actual = (TdCast)compound;
                    // The loops form a cartesian product. If Expr yields 2 results and
                    // CastArgument yields 3 for each, this method yields 6, grouped by Expr
                    // result.
                    foreach (IMatchResult _bs in this.ExprPropMatcher.MultiMatchCompound(actual.Expr, result, ctxt))
                    {
                        // Each Expr alternative becomes the starting state for CastArgument, so
                        // CastArgument is matched in the context of that alternative.
                        result = _bs;
                        // The argument result is evaluated once, when the inner enumeration is
                        // created. Reassigning result inside the inner loop therefore does not
                        // change the state this enumeration started from. The next outer iteration
                        // resets it at the line above.
                        foreach (IMatchResult _bs2 in this.CastArgumentPropMatcher.MultiMatchCompound(actual.CastArgument, result, ctxt))
                        {
                            result = _bs2;
                            // Only results that passed through both property matchers are yielded.
                            // If either enumeration is empty, nothing is yielded for that branch.
                            yield return result;
                        }
                    }
                }
            }

            /// <inheritdoc />
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With child patterns E and C, the output is "(TdCast _: ((@`_.Expr`
                // :E)&(@`_.CastArgument` :C)))". The ampersand joins the two property clauses.
                builder.Append("(");
                builder.Append("TdCast " + "_");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.Expr` :");
                    // Expr's pattern is written before CastArgument's, in the same order the match
                    // methods use.
                    this.ExprPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.CastArgument` :");
                    this.CastArgumentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for <see cref="TdCastArgument"/> instances.        
        /// not Comparable not Strict path TdCastArgument -&gt; TdCastArgument not SemiUserDefined
        /// </summary>
        public class TdCastArgumentMatcher :
            BaseTypeMatcher
        {

            #region Constructors
            /// <summary>
            /// Creates a new matcher instance.
            /// </summary>
            /// <param name="CastNodePropMatcher">Matcher for this node's count <see cref="TdCastArgument.CastNode"/> valued property.</param>
            public TdCastArgumentMatcher(IMatcher CastNodePropMatcher)
            {
                // The single child matcher is stored as given and must be non-null before
                // matching.
                this.CastNodePropMatcher = CastNodePropMatcher;
            }
            #endregion

            /// <summary>
            /// Checks the CastNode property, the only property this matcher tests.
            /// </summary>
            private IMatcher CastNodePropMatcher;
            /// <inheritdoc />
            public override IMatchResult Match(ICompound compound)
            {
                // A wrong type or a null compound leads to MatchResult.Fail.
                if (compound is TdCastArgument)
                {
                    var actual = (TdCastArgument)compound;
                    IMatchResult result = new MatchResult(true);
                    {
                        // The node matches exactly when its CastNode matches. The child's failing
                        // result is passed back unchanged.
                        var _bs = this.CastNodePropMatcher.MatchCompound(actual.CastNode);
                        if (!_bs.Success)
                        {
                            return _bs;
                        }
                        result = result.Combine(_bs);
                    }
                    // Success combined with the one CastNode result.
                    return result;
                }
                return MatchResult.Fail;
            }

            /// <inheritdoc />
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // The caller's state goes into the CastNode enumeration unchanged.
                var result = currBs;
                if (compound is TdCastArgument)
                {
                    var actual = (TdCastArgument)compound;
                    // One output per CastNode alternative. A wrong type or zero child alternatives
                    // gives an empty sequence.
                    foreach (IMatchResult _bs in this.CastNodePropMatcher.MultiMatchCompound(actual.CastNode, result, ctxt))
                    {
                        result = _bs;
                        yield return result;
                    }
                }
            }

            /// <inheritdoc />
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The output is "(TdCastArgument _: ((@`_.CastNode` :P))" followed by the closing
                // parentheses appended below, for child pattern P.
                builder.Append("(");
                builder.Append("TdCastArgument " + "_");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.CastNode` :");
                    this.CastNodePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for <see cref="TdCastArgumentByDataAttribute"/> instances.        
        /// not Comparable not Strict path TdCastArgumentByDataAttribute -&gt; TdCastArgumentByDataAttribute not SemiUserDefined
        /// </summary>
        public class TdCastArgumentByDataAttributeMatcher :
            BaseTypeMatcher
        {

            #region Constructors
            /// <summary>
            /// Creates a new matcher instance.
            /// </summary>
            /// <param name="DataAttributesPropMatcher">Matcher for this node's <see cref="TdCastArgumentByDataAttribute.DataAttributes"/> valued property.</param>
            /// <param name="CommaPropMatcher">Matcher for this node's count <see cref="TdCastArgumentByDataAttribute.Comma"/> valued property.</param>
            /// <param name="CastArgumentByTypePropMatcher">Matcher for this node's count <see cref="TdCastArgumentByDataAttribute.CastArgumentByType"/> valued property.</param>
            public TdCastArgumentByDataAttributeMatcher(ISeqMatcher<TdDataTypeAttribute> DataAttributesPropMatcher,OptionMatcher CommaPropMatcher,OptionMatcher CastArgumentByTypePropMatcher)
            {
                // The three child matchers are stored as given. The two OptionMatcher values carry
                // both an inner matcher and a Specified flag that the match methods read.
                this.DataAttributesPropMatcher = DataAttributesPropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
                this.CastArgumentByTypePropMatcher = CastArgumentByTypePropMatcher;
            }
            #endregion

            /// <summary>
            /// Checks the DataAttributes list through a sequence matcher, which takes a start
            /// index.
            /// </summary>
            private ISeqMatcher<TdDataTypeAttribute> DataAttributesPropMatcher;
            /// <summary>
            /// The Specified flag states whether the pattern expects a Comma. Matcher is only read
            /// when both the pattern and the node have one.
            /// </summary>
            private OptionMatcher CommaPropMatcher;
            /// <summary>
            /// The same presence rule applies to the optional CastArgumentByType child.
            /// </summary>
            private OptionMatcher CastArgumentByTypePropMatcher;
            /// <inheritdoc />
            public override IMatchResult Match(ICompound compound)
            {
                // Any other node type, or null, gives MatchResult.Fail.
                if (compound is TdCastArgumentByDataAttribute)
                {
                    var actual = (TdCastArgumentByDataAttribute)compound;
                    IMatchResult result = new MatchResult(true);
                    {
                        // Sequence matching starts at index 0, so the pattern is applied from the
                        // first attribute of the list.
                        var _bs = this.DataAttributesPropMatcher.Match(0, actual.DataAttributes);
                        if (!_bs.Success)
                        {
                            return _bs;
                        }
                        result = result.Combine(_bs);
                    }
                    {
                        IMatchResult _bs;
                        // Presence must agree. A present Comma with a specified matcher is
                        // delegated; an absent Comma with no matcher is a success; either mismatch
                        // fails. For example, a node without a comma fails against a pattern that
                        // specifies one.
                        if (actual.Comma.HasValue && this.CommaPropMatcher.Specified) {
                            // Comma goes through MatchAtom rather than MatchCompound, unlike the
                            // other properties of this node.
                            _bs = this.CommaPropMatcher.Matcher.MatchAtom(actual.Comma.Value);
                        }
                        else if (!actual.Comma.HasValue && !this.CommaPropMatcher.Specified) {
                            // Both sides absent is a neutral success, so combining it changes
                            // nothing else in the result.
                            _bs = new MatchResult(true);
                        }
                        else {
                            // One side present and the other absent fails the whole node at the
                            // check just below.
                            _bs = MatchResult.Fail;
                        }
                        if (!_bs.Success)
                        {
                            return _bs;
                        }
                        result = result.Combine(_bs);
                    }
                    {
                        IMatchResult _bs;
                        // The same presence-agreement rule as Comma. Here the present value is
                        // matched as a compound.
                        if (actual.CastArgumentByType.HasValue && this.CastArgumentByTypePropMatcher.Specified) {
                            _bs = this.CastArgumentByTypePropMatcher.Matcher.MatchCompound(actual.CastArgumentByType.Value);
                        }
                        else if (!actual.CastArgumentByType.HasValue && !this.CastArgumentByTypePropMatcher.Specified) {
                            _bs = new MatchResult(true);
                        }
                        else {
                            _bs = MatchResult.Fail;
                        }
                        if (!_bs.Success)
                        {
                            return _bs;
                        }
                        result = result.Combine(_bs);
                    }
                    // Reached only when the attribute list and both optional parts passed.
                    return result;
                }
                return MatchResult.Fail;
            }

            /// <inheritdoc />
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // result threads the caller's state through the three nested stages below.
                var result = currBs;
                if (compound is TdCastArgumentByDataAttribute)
                {
                    var actual = (TdCastArgumentByDataAttribute)compound;
                    // Each way the attribute sequence can match, starting at index 0, is one outer
                    // branch.
                    foreach (IMatchResult _bs in this.DataAttributesPropMatcher.MultiMatch(0, actual.DataAttributes, result, ctxt))
                    {
                        result = _bs;
                        IEnumerable<IMatchResult> _seq2;
                        // A present Comma with a specified matcher enumerates atom alternatives,
                        // each building on the current branch's state.
                        if (actual.Comma.HasValue && this.CommaPropMatcher.Specified) {
                            _seq2 = this.CommaPropMatcher.Matcher.MultiMatchAtom(actual.Comma.Value, result, ctxt);
                        }
                        else if (!actual.Comma.HasValue && !this.CommaPropMatcher.Specified) {
                            // SingleElementSequence passes the current state through as a single
                            // alternative. The nested loop shape stays the same whether or not
                            // Comma takes part.
                            _seq2 = MatchResult.SingleElementSequence(result);
                        }
                        else {
                            // The presence flags do not change between iterations. A mismatch is
                            // therefore hit in the first branch, before anything is yielded, and
                            // ends the whole enumeration with no results.
                            yield break;
                        }
                        foreach (IMatchResult _bs2 in _seq2)
                        {
                            result = _bs2;
                            IEnumerable<IMatchResult> _seq3;
                            // The option check sits inside the Comma loop, so it is re-evaluated
                            // per Comma alternative. It selects the same case every time.
                            if (actual.CastArgumentByType.HasValue && this.CastArgumentByTypePropMatcher.Specified) {
                                _seq3 = this.CastArgumentByTypePropMatcher.Matcher.MultiMatchCompound(actual.CastArgumentByType.Value, result, ctxt);
                            }
                            else if (!actual.CastArgumentByType.HasValue && !this.CastArgumentByTypePropMatcher.Specified) {
                                // An absent CastArgumentByType with no matcher keeps the state
                                // from the Comma stage as the single alternative.
                                _seq3 = MatchResult.SingleElementSequence(result);
                            }
                            else {
                                // The same early end as the Comma mismatch. It happens inside the
                                // first Comma alternative, before any yield.
                                yield break;
                            }
                            foreach (IMatchResult _bs3 in _seq3)
                            {
                                result = _bs3;
                                // Each yielded result has passed the attribute, Comma and
                                // CastArgumentByType stages in that order.
                                yield return result;
                            }
                        }
                    }
                }
            }

            /// <inheritdoc />
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Output shape: "(TdCastArgumentByDataAttribute _: ((@`_.DataAttributes`
                // :A)&(@`_.Comma` :C)&(@`_.CastArgumentByType` :T)))", with A, C and T written by
                // the child matchers.
                builder.Append("(");
                builder.Append("TdCastArgumentByDataAttribute " + "_");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.DataAttributes` :");
                    this.DataAttributesPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Comma` :");
                    // The OptionMatcher writes its own pattern, which is how an absent or present
                    // option shows up in the text.
                    this.CommaPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.CastArgumentByType` :");
                    this.CastArgumentByTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for <see cref="TdCastArgumentByType"/> instances.        
        /// not Comparable not Strict path TdCastArgumentByType -&gt; TdCastArgumentByType not SemiUserDefined
        /// </summary>
        public class TdCastArgumentByTypeMatcher :
            BaseTypeMatcher
        {

            #region Constructors
            /// <summary>
            /// Creates a new matcher instance.
            /// </summary>
            /// <param name="DataTypePropMatcher">Matcher for this node's count <see cref="TdCastArgumentByType.DataType"/> valued property.</param>
            /// <param name="CommaPropMatcher">Matcher for this node's count <see cref="TdCastArgumentByType.Comma"/> valued property.</param>
            /// <param name="DataAttributesPropMatcher">Matcher for this node's <see cref="TdCastArgumentByType.DataAttributes"/> valued property.</param>
            public TdCastArgumentByTypeMatcher(IMatcher DataTypePropMatcher,OptionMatcher CommaPropMatcher,ISeqMatcher<TdDataTypeAttribute> DataAttributesPropMatcher)
            {
                // The child matchers are stored as given. This type checks DataType, then Comma,
                // then DataAttributes, which is a different order from the DataAttributes-first
                // matcher above.
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
                this.DataAttributesPropMatcher = DataAttributesPropMatcher;
            }
            #endregion

            /// <summary>
            /// Checks the required DataType property.
            /// </summary>
            private IMatcher DataTypePropMatcher;
            /// <summary>
            /// Comma follows the same presence-agreement rule as in the other matcher that has an
            /// optional comma.
            /// </summary>
            private OptionMatcher CommaPropMatcher;
            /// <summary>
            /// Checks the DataAttributes list last, starting at index 0.
            /// </summary>
            private ISeqMatcher<TdDataTypeAttribute> DataAttributesPropMatcher;
            /// <inheritdoc />
            public override IMatchResult Match(ICompound compound)
            {
                // A wrong type or a null compound gives MatchResult.Fail.
                if (compound is TdCastArgumentByType)
                {
                    var actual = (TdCastArgumentByType)compound;
                    IMatchResult result = new MatchResult(true);
                    {
                        // DataType is checked first. A failure here skips both later checks.
                        var _bs = this.DataTypePropMatcher.MatchCompound(actual.DataType);
                        if (!_bs.Success)
                        {
                            return _bs;
                        }
                        result = result.Combine(_bs);
                    }
                    {
                        IMatchResult _bs;
                        // Comma present with a specified matcher is matched as an atom. Both
                        // absent is a success, and a mismatch fails.
                        if (actual.Comma.HasValue && this.CommaPropMatcher.Specified) {
                            _bs = this.CommaPropMatcher.Matcher.MatchAtom(actual.Comma.Value);
                        }
                        else if (!actual.Comma.HasValue && !this.CommaPropMatcher.Specified) {
                            _bs = new MatchResult(true);
                        }
                        else {
                            _bs = MatchResult.Fail;
                        }
                        if (!_bs.Success)
                        {
                            return _bs;
                        }
                        result = result.Combine(_bs);
                    }
                    {
                        // The attribute list is matched from index 0, after the type and comma
                        // checks have passed.
                        var _bs = this.DataAttributesPropMatcher.Match(0, actual.DataAttributes);
                        if (!_bs.Success)
                        {
                            return _bs;
                        }
                        result = result.Combine(_bs);
                    }
                    // Success combined with all three property results, in property order.
                    return result;
                }
                return MatchResult.Fail;
            }

            /// <inheritdoc />
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TdCastArgumentByType)
                {
                    var actual = (TdCastArgumentByType)compound;
                    // DataType alternatives form the outer loop. Each becomes the starting state
                    // for the Comma stage.
                    foreach (IMatchResult _bs in this.DataTypePropMatcher.MultiMatchCompound(actual.DataType, result, ctxt))
                    {
                        result = _bs;
                        IEnumerable<IMatchResult> _seq2;
                        if (actual.Comma.HasValue && this.CommaPropMatcher.Specified) {
                            _seq2 = this.CommaPropMatcher.Matcher.MultiMatchAtom(actual.Comma.Value, result, ctxt);
                        }
                        else if (!actual.Comma.HasValue && !this.CommaPropMatcher.Specified) {
                            // Without a Comma on either side, the DataType state passes through as
                            // the single alternative.
                            _seq2 = MatchResult.SingleElementSequence(result);
                        }
                        else {
                            // A presence mismatch is found in the first DataType branch, before
                            // any yield, so the sequence ends empty.
                            yield break;
                        }
                        foreach (IMatchResult _bs2 in _seq2)
                        {
                            result = _bs2;
                            // The attribute list is the innermost stage. Every combination of
                            // DataType, Comma and attribute alternatives is yielded once.
                            foreach (IMatchResult _bs3 in this.DataAttributesPropMatcher.MultiMatch(0, actual.DataAttributes, result, ctxt))
                            {
                                result = _bs3;
                                yield return result;
                            }
                        }
                    }
                }
            }

            /// <inheritdoc />
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Output shape: "(TdCastArgumentByType _: ((@`_.DataType` :D)&(@`_.Comma`
                // :C)&(@`_.DataAttributes` :A)))", with clause order following the match order.
                builder.Append("(");
                builder.Append("TdCastArgumentByType " + "_");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.DataType` :");
                    this.DataTypePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Comma` :");
                    this.CommaPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.DataAttributes` :");
                    this.DataAttributesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for <see cref="TdDataAttributeCastTarget"/> instances.        
        /// not Comparable not Strict path TdDataAttributeCastTarget -&gt; TdDataAttributeCastTarget not SemiUserDefined
        /// </summary>
        public class TdDataAttributeCastTargetMatcher :
            BaseTypeMatcher
        {

            #region Constructors
            /// <summary>
            /// Creates a new matcher instance.
            /// </summary>
            /// <param name="DataAttributePropMatcher">Matcher for this node's count <see cref="TdDataAttributeCastTarget.DataAttribute"/> valued property.</param>
            public TdDataAttributeCastTargetMatcher(IMatcher DataAttributePropMatcher)
            {
                // The single child matcher is stored as given and must be non-null before
                // matching.
                this.DataAttributePropMatcher = DataAttributePropMatcher;
            }
            #endregion

            /// <summary>
            /// Checks the DataAttribute property, the only one this matcher tests.
            /// </summary>
            private IMatcher DataAttributePropMatcher;
            /// <inheritdoc />
            public override IMatchResult Match(ICompound compound)
            {
                // Any other node type, or null, gives MatchResult.Fail.
                if (compound is TdDataAttributeCastTarget)
                {
                    var actual = (TdDataAttributeCastTarget)compound;
                    IMatchResult result = new MatchResult(true);
                    {
                        // The node matches exactly when DataAttribute matches. A failure is
                        // returned as the child reported it.
                        var _bs = this.DataAttributePropMatcher.MatchCompound(actual.DataAttribute);
                        if (!_bs.Success)
                        {
                            return _bs;
                        }
                        result = result.Combine(_bs);
                    }
                    return result;
                }
                return MatchResult.Fail;
            }

            /// <inheritdoc />
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // The caller's state is passed straight into the DataAttribute enumeration.
                var result = currBs;
                if (compound is TdDataAttributeCastTarget)
                {
                    var actual = (TdDataAttributeCastTarget)compound;
                    // One output per child alternative. A wrong type gives an empty sequence.
                    foreach (IMatchResult _bs in this.DataAttributePropMatcher.MultiMatchCompound(actual.DataAttribute, result, ctxt))
                    {
                        result = _bs;
                        yield return result;
                    }
                }
            }

            /// <inheritdoc />
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Output shape: "(TdDataAttributeCastTarget _: ((@`_.DataAttribute` :P)))" for
                // child pattern P.
                builder.Append("(");
                builder.Append("TdDataAttributeCastTarget " + "_");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.DataAttribute` :");
                    this.DataAttributePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for <see cref="TdDataAttributeFormatTarget"/> instances.        
        /// not Comparable not Strict path TdDataAttributeFormatTarget -&gt; TdDataAttributeFormatTarget not SemiUserDefined
        /// </summary>
        public class TdDataAttributeFormatTargetMatcher :
            BaseTypeMatcher
        {

            #region Constructors
            /// <summary>
            /// Creates a new matcher instance.
            /// </summary>
            /// <param name="DataAttributePropMatcher">Matcher for this node's count <see cref="TdDataAttributeFormatTarget.DataAttribute"/> valued property.</param>
            public TdDataAttributeFormatTargetMatcher(IMatcher DataAttributePropMatcher)
            {
                // This matcher has the same structure as the cast-target matcher above but accepts
                // TdDataAttributeFormatTarget nodes. The child matcher is stored as given.
                this.DataAttributePropMatcher = DataAttributePropMatcher;
            }
            #endregion

            /// <summary>
            /// Checks the DataAttribute property of the format-target node.
            /// </summary>
            private IMatcher DataAttributePropMatcher;
            /// <inheritdoc />
            public override IMatchResult Match(ICompound compound)
            {
                // Accepts only TdDataAttributeFormatTarget. A TdDataAttributeCastTarget with the
                // same property still fails here.
                if (compound is TdDataAttributeFormatTarget)
                {
                    var actual = (TdDataAttributeFormatTarget)compound;
                    IMatchResult result = new MatchResult(true);
                    {
                        // The child result decides the match. A failure is returned unchanged.
                        var _bs = this.DataAttributePropMatcher.MatchCompound(actual.DataAttribute);
                        if (!_bs.Success)
                        {
                            return _bs;
                        }
                        result = result.Combine(_bs);
                    }
                    return result;
                }
                return MatchResult.Fail;
            }

            /// <inheritdoc />
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // The caller's state is threaded into the single child enumeration.
                var result = currBs;
                if (compound is TdDataAttributeFormatTarget)
                {
                    var actual = (TdDataAttributeFormatTarget)compound;
                    // One output per DataAttribute alternative.
                    foreach (IMatchResult _bs in this.DataAttributePropMatcher.MultiMatchCompound(actual.DataAttribute, result, ctxt))
                    {
                        result = _bs;
                        yield return result;
                    }
                }
            }

            /// <inheritdoc />
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Output shape: "(TdDataAttributeFormatTarget _: ((@`_.DataAttribute` :P)))". Only
                // the type name distinguishes it from the cast-target pattern.
                builder.Append("(");
                builder.Append("TdDataAttributeFormatTarget " + "_");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.DataAttribute` :");
                    this.DataAttributePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for <see cref="TdDateCastTarget"/> instances.        
        /// not Comparable not Strict path TdDateCastTarget -&gt; TdDateCastTarget not SemiUserDefined
        /// </summary>
        public class TdDateCastTargetMatcher :
            BaseTypeMatcher
        {

            #region Constructors
            /// <summary>
            /// Creates a new matcher instance.
            /// </summary>
            /// <param name="DateTimePropMatcher">Matcher for this node's count <see cref="TdDateCastTarget.DateTime"/> valued property.</param>
            /// <param name="TimezonePropMatcher">Matcher for this node's count <see cref="TdDateCastTarget.Timezone"/> valued property.</param>
            /// <param name="DataAttributePropMatcher">Matcher for this node's count <see cref="TdDateCastTarget.DataAttribute"/> valued property.</param>
            public TdDateCastTargetMatcher(IMatcher DateTimePropMatcher,OptionMatcher TimezonePropMatcher,OptionMatcher DataAttributePropMatcher)
            {
                // DateTime is required, while Timezone and DataAttribute are optional and carry
                // Specified flags in their OptionMatcher values.
                this.DateTimePropMatcher = DateTimePropMatcher;
                this.TimezonePropMatcher = TimezonePropMatcher;
                this.DataAttributePropMatcher = DataAttributePropMatcher;
            }
            #endregion

            /// <summary>
            /// Checks the required DateTime property.
            /// </summary>
            private IMatcher DateTimePropMatcher;
            /// <summary>
            /// Optional Timezone. Node and pattern must agree on whether it is present.
            /// </summary>
            private OptionMatcher TimezonePropMatcher;
            /// <summary>
            /// Optional DataAttribute, under the same presence-agreement rule as Timezone.
            /// </summary>
            private OptionMatcher DataAttributePropMatcher;
            /// <inheritdoc />
            public override IMatchResult Match(ICompound compound)
            {
                // A wrong type or a null compound gives MatchResult.Fail.
                if (compound is TdDateCastTarget)
                {
                    var actual = (TdDateCastTarget)compound;
                    IMatchResult result = new MatchResult(true);
                    {
                        // DateTime is checked first. A failure skips both optional checks.
                        var _bs = this.DateTimePropMatcher.MatchCompound(actual.DateTime);
                        if (!_bs.Success)
                        {
                            return _bs;
                        }
                        result = result.Combine(_bs);
                    }
                    {
                        IMatchResult _bs;
                        // A present Timezone is delegated only when the pattern specifies one.
                        // Both absent succeeds, and any mismatch fails.
                        if (actual.Timezone.HasValue && this.TimezonePropMatcher.Specified) {
                            _bs = this.TimezonePropMatcher.Matcher.MatchCompound(actual.Timezone.Value);
                        }
                        else if (!actual.Timezone.HasValue && !this.TimezonePropMatcher.Specified) {
                            _bs = new MatchResult(true);
                        }
                        else {
                            _bs = MatchResult.Fail;
                        }
                        if (!_bs.Success)
                        {
                            return _bs;
                        }
                        result = result.Combine(_bs);
                    }
                    {
                        IMatchResult _bs;
                        // The same rule applies to DataAttribute. For example, a node with a data
                        // attribute fails against a pattern that leaves the option unspecified.
                        if (actual.DataAttribute.HasValue && this.DataAttributePropMatcher.Specified) {
                            _bs = this.DataAttributePropMatcher.Matcher.MatchCompound(actual.DataAttribute.Value);
                        }
                        else if (!actual.DataAttribute.HasValue && !this.DataAttributePropMatcher.Specified) {
                            _bs = new MatchResult(true);
                        }
                        else {
                            _bs = MatchResult.Fail;
                        }
                        if (!_bs.Success)
                        {
                            return _bs;
                        }
                        result = result.Combine(_bs);
                    }
                    // Reached only when DateTime matched and both options agreed and matched.
                    return result;
                }
                return MatchResult.Fail;
            }

            /// <inheritdoc />
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // result threads the caller's state through the DateTime, Timezone and
                // DataAttribute stages.
                var result = currBs;
                if (compound is TdDateCastTarget)
                {
                    var actual = (TdDateCastTarget)compound;
                    // Each DateTime alternative starts one outer branch.
                    foreach (IMatchResult _bs in this.DateTimePropMatcher.MultiMatchCompound(actual.DateTime, result, ctxt))
                    {
                        result = _bs;
                        IEnumerable<IMatchResult> _seq2;
                        if (actual.Timezone.HasValue && this.TimezonePropMatcher.Specified) {
                            _seq2 = this.TimezonePropMatcher.Matcher.MultiMatchCompound(actual.Timezone.Value, result, ctxt);
                        }
                        else if (!actual.Timezone.HasValue && !this.TimezonePropMatcher.Specified) {
                            // Without a Timezone on either side, the DateTime state passes through
                            // as the only alternative.
                            _seq2 = MatchResult.SingleElementSequence(result);
                        }
                        else {
                            // A Timezone presence mismatch is found before the first yield and
                            // ends the enumeration with no results.
                            yield break;
                        }
                        foreach (IMatchResult _bs2 in _seq2)
                        {
                            result = _bs2;
                            IEnumerable<IMatchResult> _seq3;
                            if (actual.DataAttribute.HasValue && this.DataAttributePropMatcher.Specified) {
                                // A present DataAttribute is enumerated starting from the state
                                // built by the Timezone stage.
                                _seq3 = this.DataAttributePropMatcher.Matcher.MultiMatchCompound(actual.DataAttribute.Value, result, ctxt);
                            }
                            else if (!actual.DataAttribute.HasValue && !this.DataAttributePropMatcher.Specified) {
                                _seq3 = MatchResult.SingleElementSequence(result);
                            }
                            else {
                                // The same early end applies for a DataAttribute presence
                                // mismatch.
                                yield break;
                            }
                            foreach (IMatchResult _bs3 in _seq3)
                            {
                                result = _bs3;
                                // Each result has passed all three stages, so their count is the
                                // product of the alternatives at each stage.
                                yield return result;
                            }
                        }
                    }
                }
            }

            /// <inheritdoc />
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Output shape: "(TdDateCastTarget _: ((@`_.DateTime` :D)&(@`_.Timezone`
                // :T)&(@`_.DataAttribute` :A)))", with clauses in match order.
                builder.Append("(");
                builder.Append("TdDateCastTarget " + "_");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.DateTime` :");
                    this.DateTimePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Timezone` :");
                    this.TimezonePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.DataAttribute` :");
                    this.DataAttributePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for <see cref="TdExpressionCastTarget"/> instances.        
        /// not Comparable not Strict path TdExpressionCastTarget -&gt; TdExpressionCastTarget not SemiUserDefined
        /// </summary>
        public partial class TdExpressionCastTargetMatcher :
            BaseTypeMatcher
        {

            #region Constructors
            /// <summary>
            /// Creates a new matcher instance.
            /// </summary>
            /// <param name="ExpressionPropMatcher">Matcher for this node's count <see cref="TdExpressionCastTarget.Expression"/> valued property.</param>
            public TdExpressionCastTargetMatcher(IMatcher ExpressionPropMatcher)
            {
                // The single child matcher is stored as given and must be non-null before Match
                // runs.
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }
            #endregion

            /// <summary>
            /// Checks the Expression property, the only one tested by Match.
            /// </summary>
            private IMatcher ExpressionPropMatcher;
            /// <inheritdoc />
            public override IMatchResult Match(ICompound compound)
            {
                // Any other node type, or null, gives MatchResult.Fail.
                if (compound is TdExpressionCastTarget)
                {
                    var actual = (TdExpressionCastTarget)compound;
                    IMatchResult result = new MatchResult(true);
                    {
                        // The node matches exactly when Expression matches. A failing child result
                        // is returned as is.
                        var _bs = this.ExpressionPropMatcher.MatchCompound(actual.Expression);
                        if (!_bs.Success)
                        {
                            return _bs;
                        }
                        result = result.Combine(_bs);
                    }
                    // Success combined with the Expression result.
                    return result;
                }
                return MatchResult.Fail;
            }
        }
    }
}
