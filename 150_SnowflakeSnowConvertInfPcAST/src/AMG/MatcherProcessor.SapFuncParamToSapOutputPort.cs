/*
 * Matches syntax-tree nodes for SAP function parameters, SAP functions, SAP function instances and
 * SAP output ports against a set of per-property sub-matchers. Each matcher first rejects nodes of
 * the wrong runtime type, then checks the node's properties in a fixed order and folds each
 * successful sub-result into a running result with Combine, so bindings made by earlier properties
 * travel along with later ones. Nullable properties are paired with OptionMatcher fields: a
 * present value must meet a specified matcher, and an absent value must meet an unspecified one.
 * Match returns either the first failing sub-result or the combined success. MultiMatchCompound
 * enumerates every combination of alternative sub-results through nested iteration.
 * GenerateMatchinePattern writes a textual pattern that lists the same properties in the same
 * order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.CoreAST;
using Zenletia.Common.Tools.Matching;
using Snowflake.Etl.AST;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class InfPcSapFuncParamMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Single-answer match of an InfPcSapFuncParam: checks eleven properties in order
            /// (Name, Type, IsReference, SubType, Def, DataType, Precision, Scale, IsOptional,
            /// DefaultValue, Order) and stops at the first one that fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // Any other node type, including null, fails at once, because the is-test is false
                // for null; this also guarantees that the cast below cannot throw.
                if(! (compound is InfPcSapFuncParam))
                {
                    return MatchResult.Fail;
                }
                InfPcSapFuncParam otherCasted = (InfPcSapFuncParam)compound;
                // bs starts as a bare success so the first Combine has a neutral base; result
                // always holds only the most recent property's outcome.
                IMatchResult result, bs = new MatchResult(true);
                // Name and Type are matched directly with no null guard, so their matchers receive
                // the property value even when it is null.
                result = NamePropMatcher.MatchCompound(otherCasted.Name);
                if(!result.Success)
                {
                    // The failing sub-result itself is returned, not a fresh MatchResult.Fail, so
                    // whatever the sub-matcher put in its failure reaches the caller unchanged;
                    // properties later in the order are never examined.
                    return result;
                }
                // Accumulation is cumulative: after Name and Type both succeed, bs is the initial
                // success combined with the Name result and then with the Type result, in that
                // order.
                bs = bs.Combine(result);
                result = TypePropMatcher.MatchCompound(otherCasted.Type);
                if(!result.Success)
                {
                    return result;
                }
                bs = bs.Combine(result);
                // Three-way presence rule for a nullable property: value present and matcher
                // specified means the inner matcher decides on the unwrapped Value; both absent
                // counts as a match; exactly one present fails. For example, IsReference set on
                // the node with no IsReference matcher specified fails here, even if every other
                // property would match.
                if(otherCasted.IsReference != null && IsReferencePropMatcher.Specified)
                {
                    // Only the unwrapped .Value is passed, so the inner matcher never sees the
                    // nullable wrapper.
                    result = IsReferencePropMatcher.Matcher.MatchCompound(otherCasted.IsReference.Value);
                }
                else if(otherCasted.IsReference == null && !IsReferencePropMatcher.Specified)
                {
                    // Both absent adds a success with nothing bound, so the Combine below leaves
                    // the accumulated bindings as they were.
                    result = new MatchResult(true);
                }
                else
                {
                    // Presence mismatch in either direction (value without matcher, or matcher
                    // without value) lands here.
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if(!result.Success)
                {
                    return result;
                }
                bs = bs.Combine(result);
                // SubType, like Name and Type, has no presence check and always goes straight to
                // its matcher.
                result = SubTypePropMatcher.MatchCompound(otherCasted.SubType);
                if(!result.Success)
                {
                    return result;
                }
                bs = bs.Combine(result);
                // Def follows the same present/absent pairing rule as IsReference.
                if(otherCasted.Def != null && DefPropMatcher.Specified)
                {
                    result = DefPropMatcher.Matcher.MatchCompound(otherCasted.Def.Value);
                }
                else if(otherCasted.Def == null && !DefPropMatcher.Specified)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if(!result.Success)
                {
                    return result;
                }
                bs = bs.Combine(result);
                // DataType, Precision and Scale are each checked on their own; a node with a
                // DataType but no Precision needs an unspecified Precision matcher to pass.
                if(otherCasted.DataType != null && DataTypePropMatcher.Specified)
                {
                    result = DataTypePropMatcher.Matcher.MatchCompound(otherCasted.DataType.Value);
                }
                else if(otherCasted.DataType == null && !DataTypePropMatcher.Specified)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if(!result.Success)
                {
                    return result;
                }
                bs = bs.Combine(result);
                if(otherCasted.Precision != null && PrecisionPropMatcher.Specified)
                {
                    result = PrecisionPropMatcher.Matcher.MatchCompound(otherCasted.Precision.Value);
                }
                else if(otherCasted.Precision == null && !PrecisionPropMatcher.Specified)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if(!result.Success)
                {
                    return result;
                }
                bs = bs.Combine(result);
                if(otherCasted.Scale != null && ScalePropMatcher.Specified)
                {
                    result = ScalePropMatcher.Matcher.MatchCompound(otherCasted.Scale.Value);
                }
                else if(otherCasted.Scale == null && !ScalePropMatcher.Specified)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if(!result.Success)
                {
                    return result;
                }
                bs = bs.Combine(result);
                // IsOptional, DefaultValue and Order close the sequence with the same nullable
                // rule; a failure on Order is returned after all ten earlier properties have
                // already succeeded.
                if(otherCasted.IsOptional != null && IsOptionalPropMatcher.Specified)
                {
                    result = IsOptionalPropMatcher.Matcher.MatchCompound(otherCasted.IsOptional.Value);
                }
                else if(otherCasted.IsOptional == null && !IsOptionalPropMatcher.Specified)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if(!result.Success)
                {
                    return result;
                }
                bs = bs.Combine(result);
                if(otherCasted.DefaultValue != null && DefaultValuePropMatcher.Specified)
                {
                    result = DefaultValuePropMatcher.Matcher.MatchCompound(otherCasted.DefaultValue.Value);
                }
                else if(otherCasted.DefaultValue == null && !DefaultValuePropMatcher.Specified)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if(!result.Success)
                {
                    return result;
                }
                bs = bs.Combine(result);
                if(otherCasted.Order != null && OrderPropMatcher.Specified)
                {
                    result = OrderPropMatcher.Matcher.MatchCompound(otherCasted.Order.Value);
                }
                else if(otherCasted.Order == null && !OrderPropMatcher.Specified)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if(!result.Success)
                {
                    return result;
                }
                bs = bs.Combine(result);
                // Reached only when all eleven properties succeeded; the returned value carries
                // every sub-result folded in property order.
                return bs ;
            }
            /// <summary>
            /// Backtracking variant: each property matcher may yield several alternative results,
            /// and each alternative is carried into the matchers of later properties. Every
            /// complete path is yielded. If Name yields 2 results and Type yields 3 for each of
            /// them, with every later property yielding exactly one, the caller receives 6 results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if(! (compound is InfPcSapFuncParam))
                {
                    // Yields an empty sequence for a node of the wrong type, which is how this
                    // method reports failure; there is no Fail value here.
                    yield break;
                }
                InfPcSapFuncParam otherCasted = (InfPcSapFuncParam)compound;
                // lastbs carries the binding state from the caller into the first property and
                // then from each property into the next.
                IMatchResult lastbs = currBs;
                IEnumerable<IMatchResult> e;
                // Outermost loop over the Name alternatives; each alternative starts a fresh pass
                // through all the deeper properties.
                foreach(var bs0 in NamePropMatcher.MultiMatchCompound(otherCasted.Name, lastbs, ctxt))
                {
                    // lastbs is overwritten with the current alternative before the nested
                    // matchers run. The deeper loops changing lastbs therefore cannot leak into
                    // the next Name alternative.
                    lastbs = bs0;
                    foreach(var bs4 in TypePropMatcher.MultiMatchCompound(otherCasted.Type, lastbs, ctxt))
                    {
                        lastbs = bs4;
                        // The presence test depends only on the node and the matcher's Specified
                        // flag, never on lastbs, so it has the same outcome on every pass through
                        // this loop.
                        if(otherCasted.IsReference != null && IsReferencePropMatcher.Specified)
                        {    
                            e = IsReferencePropMatcher.Matcher.MultiMatchCompound(otherCasted.IsReference.Value, lastbs, ctxt);
                        }
                        else if(otherCasted.IsReference == null && !IsReferencePropMatcher.Specified)
                        {
                            // Both absent passes the current state through unchanged as a
                            // one-element sequence, so the loop below still runs exactly once.
                            e = MatchResult.SingleElementSequence(lastbs);
                        }
                        else
                        {
                            // yield break ends the whole enumeration, not just this branch.
                            // Because the presence test cannot change between passes, every other
                            // branch would fail at the same point, so the yielded results are the
                            // same as if only this branch were skipped.
                            yield break;
                        }
                        // e is read once here when the foreach starts. Later assignments to e at
                        // deeper levels do not change what this loop iterates, because foreach
                        // already holds its own enumerator.
                        foreach(var bs8 in e)
                        {
                            lastbs = bs8;
                            // SubType alternatives are tried for each IsReference result; with no
                            // presence check, the matcher itself decides how many alternatives
                            // there are.
                            foreach(var bs5 in SubTypePropMatcher.MultiMatchCompound(otherCasted.SubType, lastbs, ctxt))
                            {
                                lastbs = bs5;
                                if(otherCasted.Def != null && DefPropMatcher.Specified)
                                {    
                                    // Reassigning e while an enclosing foreach is still walking an
                                    // earlier value of e is harmless for the same reason: each
                                    // loop keeps the enumerator it obtained at its start.
                                    e = DefPropMatcher.Matcher.MultiMatchCompound(otherCasted.Def.Value, lastbs, ctxt);
                                }
                                else if(otherCasted.Def == null && !DefPropMatcher.Specified)
                                {
                                    e = MatchResult.SingleElementSequence(lastbs);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach(var bs7 in e)
                                {
                                    lastbs = bs7;
                                    // DataType, Precision and Scale nest in the same order as in
                                    // Match, so both methods see properties in one sequence and
                                    // bindings build up the same way.
                                    if(otherCasted.DataType != null && DataTypePropMatcher.Specified)
                                    {    
                                        e = DataTypePropMatcher.Matcher.MultiMatchCompound(otherCasted.DataType.Value, lastbs, ctxt);
                                    }
                                    else if(otherCasted.DataType == null && !DataTypePropMatcher.Specified)
                                    {
                                        e = MatchResult.SingleElementSequence(lastbs);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach(var bs1 in e)
                                    {
                                        lastbs = bs1;
                                        if(otherCasted.Precision != null && PrecisionPropMatcher.Specified)
                                        {    
                                            e = PrecisionPropMatcher.Matcher.MultiMatchCompound(otherCasted.Precision.Value, lastbs, ctxt);
                                        }
                                        else if(otherCasted.Precision == null && !PrecisionPropMatcher.Specified)
                                        {
                                            e = MatchResult.SingleElementSequence(lastbs);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach(var bs6 in e)
                                        {
                                            lastbs = bs6;
                                            if(otherCasted.Scale != null && ScalePropMatcher.Specified)
                                            {    
                                                e = ScalePropMatcher.Matcher.MultiMatchCompound(otherCasted.Scale.Value, lastbs, ctxt);
                                            }
                                            else if(otherCasted.Scale == null && !ScalePropMatcher.Specified)
                                            {
                                                e = MatchResult.SingleElementSequence(lastbs);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                            foreach(var bs3 in e)
                                            {
                                                lastbs = bs3;
                                                // IsOptional, DefaultValue and Order follow the same
                                                // rule; a presence mismatch this deep stops the
                                                // enumeration even when earlier results have already
                                                // been yielded to the caller.
                                                if(otherCasted.IsOptional != null && IsOptionalPropMatcher.Specified)
                                                {    
                                                    e = IsOptionalPropMatcher.Matcher.MultiMatchCompound(otherCasted.IsOptional.Value, lastbs, ctxt);
                                                }
                                                else if(otherCasted.IsOptional == null && !IsOptionalPropMatcher.Specified)
                                                {
                                                    e = MatchResult.SingleElementSequence(lastbs);
                                                }
                                                else
                                                {
                                                    yield break;
                                                }
                                                foreach(var bs10 in e)
                                                {
                                                    lastbs = bs10;
                                                    if(otherCasted.DefaultValue != null && DefaultValuePropMatcher.Specified)
                                                    {    
                                                        e = DefaultValuePropMatcher.Matcher.MultiMatchCompound(otherCasted.DefaultValue.Value, lastbs, ctxt);
                                                    }
                                                    else if(otherCasted.DefaultValue == null && !DefaultValuePropMatcher.Specified)
                                                    {
                                                        e = MatchResult.SingleElementSequence(lastbs);
                                                    }
                                                    else
                                                    {
                                                        yield break;
                                                    }
                                                    foreach(var bs12 in e)
                                                    {
                                                        lastbs = bs12;
                                                        if(otherCasted.Order != null && OrderPropMatcher.Specified)
                                                        {    
                                                            e = OrderPropMatcher.Matcher.MultiMatchCompound(otherCasted.Order.Value, lastbs, ctxt);
                                                        }
                                                        else if(otherCasted.Order == null && !OrderPropMatcher.Specified)
                                                        {
                                                            e = MatchResult.SingleElementSequence(lastbs);
                                                        }
                                                        else
                                                        {
                                                            yield break;
                                                        }
                                                        // Innermost loop: every alternative for Order is a
                                                        // complete match of all eleven properties along the
                                                        // current path.
                                                        foreach(var bs9 in e)
                                                        {
                                                            lastbs = bs9;
                                                            // Results are produced lazily. A caller that stops
                                                            // after the first yield prevents every deeper
                                                            // alternative from being computed.
                                                            yield return lastbs;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes a pattern of the form (InfPcSapFuncParam _: ((@`_.Name` :P1)&amp;(@`_.Type`
            /// :P2)&amp;...&amp;(@`_.Order` :P11))), where each P is appended by the matching
            /// sub-matcher into the same builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                // The underscore names the matched node, so the later property paths such as
                // `_.Name` refer to it.
                builder.Append("InfPcSapFuncParam _");
                builder.Append(": (");
                builder.Append("(");
                // Each property group opens its parenthesis before the label and closes it after
                // the sub-matcher's text, so a sub-pattern containing & or : cannot merge into a
                // neighbouring group.
                builder.Append("@`_.Name` :" );
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // & separates the groups, one per property, in the same order as Match checks
                // them.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Type` :" );
                TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IsReference` :" );
                // Nullable properties are rendered through their OptionMatcher, which therefore
                // decides how an unspecified matcher appears in the text.
                IsReferencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SubType` :" );
                SubTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Def` :" );
                DefPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :" );
                DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Precision` :" );
                PrecisionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Scale` :" );
                ScalePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IsOptional` :" );
                IsOptionalPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DefaultValue` :" );
                DefaultValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Order` :" );
                OrderPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The two final closing parentheses balance the ": (" after the type name and the
                // "(" written first.
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an InfPcSapFunction by Name, an optional Description and two parameter
        /// sequences, using matchers supplied through the constructor.
        /// </summary>
        public class InfPcSapFunctionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required matcher for Name; it is applied even when Name is null.
            /// </summary>
            IMatcher NamePropMatcher;
            /// <summary>
            /// Option wrapper for Description: when Specified is false, the node must have no
            /// Description.
            /// </summary>
            OptionMatcher DescriptionPropMatcher;
            /// <summary>
            /// Sequence matcher for the function's parameter collection.
            /// </summary>
            ISeqMatcher<InfPcSapFuncParam> SapFuncParamsPropMatcher;
            /// <summary>
            /// Sequence matcher for the table parameter collection, checked after the function
            /// parameters.
            /// </summary>
            ISeqMatcher<InfPcSapTableParam> SapTableParamsPropMatcher;
            /// <summary>
            /// Stores the four matchers as given, with no null checks; a null argument surfaces
            /// only when that matcher is first used.
            /// </summary>
            public InfPcSapFunctionMatcher(IMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher, ISeqMatcher<InfPcSapFuncParam> SapFuncParamsPropMatcher, ISeqMatcher<InfPcSapTableParam> SapTableParamsPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.SapFuncParamsPropMatcher = SapFuncParamsPropMatcher;
                this.SapTableParamsPropMatcher = SapTableParamsPropMatcher;
            }
            /// <summary>
            /// Checks Name, then Description, then the two sequences, returning the first failing
            /// result or the combined success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(! (compound is InfPcSapFunction))
                {
                    return MatchResult.Fail;
                }
                InfPcSapFunction otherCasted = (InfPcSapFunction)compound;
                IMatchResult result, bs = new MatchResult(true);
                result = NamePropMatcher.MatchCompound(otherCasted.Name);
                if(!result.Success)
                {
                    return result;
                }
                bs = bs.Combine(result);
                // Description uses the same present/absent pairing: a Description without a
                // specified matcher, or a specified matcher without a Description, fails.
                if(otherCasted.Description != null && DescriptionPropMatcher.Specified)
                {
                    result = DescriptionPropMatcher.Matcher.MatchCompound(otherCasted.Description.Value);
                }
                else if(otherCasted.Description == null && !DescriptionPropMatcher.Specified)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if(!result.Success)
                {
                    return result;
                }
                bs = bs.Combine(result);
                // Sequence matchers take a separate Match overload that receives 0 together with
                // the whole collection, rather than MatchCompound on a single value.
                result = SapFuncParamsPropMatcher.Match(0, otherCasted.SapFuncParams);
                if(!result.Success)
                {
                    return result;
                }
                bs = bs.Combine(result);
                // The table parameters are examined only if the function parameters matched;
                // otherwise the failure above has already been returned.
                result = SapTableParamsPropMatcher.Match(0, otherCasted.SapTableParams);
                if(!result.Success)
                {
                    return result;
                }
                bs = bs.Combine(result);
                // The combined result folds Name, Description, function parameters and table
                // parameters in that order.
                return bs ;
            }
            /// <summary>
            /// Enumerates every combination of alternatives for Name, Description and the two
            /// sequences; each deeper matcher receives the state produced by the alternative above
            /// it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if(! (compound is InfPcSapFunction))
                {
                    yield break;
                }
                InfPcSapFunction otherCasted = (InfPcSapFunction)compound;
                IMatchResult lastbs = currBs;
                IEnumerable<IMatchResult> e;
                foreach(var bs2 in NamePropMatcher.MultiMatchCompound(otherCasted.Name, lastbs, ctxt))
                {
                    lastbs = bs2;
                    // The Description presence test is constant across Name alternatives, so the
                    // yield break below cannot hide a result from a later alternative.
                    if(otherCasted.Description != null && DescriptionPropMatcher.Specified)
                    {    
                        e = DescriptionPropMatcher.Matcher.MultiMatchCompound(otherCasted.Description.Value, lastbs, ctxt);
                    }
                    else if(otherCasted.Description == null && !DescriptionPropMatcher.Specified)
                    {
                        e = MatchResult.SingleElementSequence(lastbs);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach(var bs0 in e)
                    {
                        lastbs = bs0;
                        // Sequence matchers may produce several ways to match a collection; each
                        // is threaded into the table-parameter matcher.
                        foreach(var bs1 in SapFuncParamsPropMatcher.MultiMatch(0, otherCasted.SapFuncParams, lastbs, ctxt))
                        {
                            lastbs = bs1;
                            foreach(var bs3 in SapTableParamsPropMatcher.MultiMatch(0, otherCasted.SapTableParams, lastbs, ctxt))
                            {
                                lastbs = bs3;
                                // One result per complete path through all four properties.
                                yield return lastbs;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes (InfPcSapFunction _: ((@`_.Name` :...)&amp;(@`_.Description`
            /// :...)&amp;(@`_.SapFuncParams` :...)&amp;(@`_.SapTableParams` :...))) with each
            /// sub-pattern supplied by its matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcSapFunction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :" );
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Description` :" );
                DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SapFuncParams` :" );
                SapFuncParamsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SapTableParams` :" );
                SapTableParamsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an InfPcSapFunctionInstance by function name, DSQ instance name and two
        /// instance-parameter sequences; none of its properties is optional.
        /// </summary>
        public class InfPcSapFunctionInstanceMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required matcher for FunctionName, applied directly to the property value.
            /// </summary>
            IMatcher FunctionNamePropMatcher;
            /// <summary>
            /// Required matcher for DsqInstName; InfPcSapOutputPortMatcher uses the same kind of
            /// matcher for its own DsqInstName.
            /// </summary>
            IMatcher DsqInstNamePropMatcher;
            ISeqMatcher<InfPcSapFuncInstanceParam> SapFuncInstanceParamsPropMatcher;
            ISeqMatcher<InfPcSapTableInstanceParam> SapTableInstanceParamsPropMatcher;
            /// <summary>
            /// Stores the four matchers unchanged for use by all three methods.
            /// </summary>
            public InfPcSapFunctionInstanceMatcher(IMatcher FunctionNamePropMatcher, IMatcher DsqInstNamePropMatcher, ISeqMatcher<InfPcSapFuncInstanceParam> SapFuncInstanceParamsPropMatcher, ISeqMatcher<InfPcSapTableInstanceParam> SapTableInstanceParamsPropMatcher)
            {
                this.FunctionNamePropMatcher = FunctionNamePropMatcher;
                this.DsqInstNamePropMatcher = DsqInstNamePropMatcher;
                this.SapFuncInstanceParamsPropMatcher = SapFuncInstanceParamsPropMatcher;
                this.SapTableInstanceParamsPropMatcher = SapTableInstanceParamsPropMatcher;
            }
            /// <summary>
            /// Checks FunctionName, DsqInstName, then the two sequences, stopping at the first
            /// failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(! (compound is InfPcSapFunctionInstance))
                {
                    return MatchResult.Fail;
                }
                InfPcSapFunctionInstance otherCasted = (InfPcSapFunctionInstance)compound;
                IMatchResult result, bs = new MatchResult(true);
                result = FunctionNamePropMatcher.MatchCompound(otherCasted.FunctionName);
                if(!result.Success)
                {
                    return result;
                }
                bs = bs.Combine(result);
                result = DsqInstNamePropMatcher.MatchCompound(otherCasted.DsqInstName);
                if(!result.Success)
                {
                    return result;
                }
                bs = bs.Combine(result);
                // The parameter sequence is matched through Match with 0 and the whole collection,
                // like the parameter sequences of InfPcSapFunctionMatcher.
                result = SapFuncInstanceParamsPropMatcher.Match(0, otherCasted.SapFuncInstanceParams);
                if(!result.Success)
                {
                    return result;
                }
                bs = bs.Combine(result);
                result = SapTableInstanceParamsPropMatcher.Match(0, otherCasted.SapTableInstanceParams);
                if(!result.Success)
                {
                    return result;
                }
                bs = bs.Combine(result);
                // Success means all four sub-results were combined in declaration order.
                return bs ;
            }
            /// <summary>
            /// With no optional properties there is no presence check, so besides the type test the
            /// only way to produce no results is for a sub-matcher to yield none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if(! (compound is InfPcSapFunctionInstance))
                {
                    yield break;
                }
                InfPcSapFunctionInstance otherCasted = (InfPcSapFunctionInstance)compound;
                IMatchResult lastbs = currBs;
                // Four nested loops; the total number of results is the number of complete paths,
                // for example 1 × 2 × 1 × 3 = 6 if the second and fourth matchers each offer
                // alternatives.
                foreach(var bs0 in FunctionNamePropMatcher.MultiMatchCompound(otherCasted.FunctionName, lastbs, ctxt))
                {
                    lastbs = bs0;
                    foreach(var bs1 in DsqInstNamePropMatcher.MultiMatchCompound(otherCasted.DsqInstName, lastbs, ctxt))
                    {
                        lastbs = bs1;
                        foreach(var bs2 in SapFuncInstanceParamsPropMatcher.MultiMatch(0, otherCasted.SapFuncInstanceParams, lastbs, ctxt))
                        {
                            lastbs = bs2;
                            foreach(var bs3 in SapTableInstanceParamsPropMatcher.MultiMatch(0, otherCasted.SapTableInstanceParams, lastbs, ctxt))
                            {
                                lastbs = bs3;
                                // Each yielded result includes the bindings from all four
                                // properties along its path.
                                yield return lastbs;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes (InfPcSapFunctionInstance _: ((@`_.FunctionName` :...)&amp;(@`_.DsqInstName`
            /// :...)&amp;(@`_.SapFuncInstanceParams` :...)&amp;(@`_.SapTableInstanceParams`
            /// :...))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcSapFunctionInstance _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FunctionName` :" );
                FunctionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DsqInstName` :" );
                DsqInstNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SapFuncInstanceParams` :" );
                SapFuncInstanceParamsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SapTableInstanceParams` :" );
                SapTableInstanceParamsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class InfPcSapOutputPortMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Option wrapper for PortName; together with the FieldName and VarName wrappers it
            /// enforces the present/absent pairing on those nullable properties.
            /// </summary>
            OptionMatcher PortNamePropMatcher;
            OptionMatcher FieldNamePropMatcher;
            OptionMatcher VarNamePropMatcher;
            /// <summary>
            /// DsqInstName is required and matched directly, so a null DsqInstName still reaches
            /// this matcher.
            /// </summary>
            IMatcher DsqInstNamePropMatcher;
            /// <summary>
            /// Stores the three option wrappers and the DsqInstName matcher without checks.
            /// </summary>
            public InfPcSapOutputPortMatcher(OptionMatcher PortNamePropMatcher, OptionMatcher FieldNamePropMatcher, OptionMatcher VarNamePropMatcher, IMatcher DsqInstNamePropMatcher)
            {
                this.PortNamePropMatcher = PortNamePropMatcher;
                this.FieldNamePropMatcher = FieldNamePropMatcher;
                this.VarNamePropMatcher = VarNamePropMatcher;
                this.DsqInstNamePropMatcher = DsqInstNamePropMatcher;
            }
            /// <summary>
            /// Checks PortName, FieldName, VarName and then DsqInstName, returning the first
            /// failure or the combined result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(! (compound is InfPcSapOutputPort))
                {
                    return MatchResult.Fail;
                }
                InfPcSapOutputPort otherCasted = (InfPcSapOutputPort)compound;
                IMatchResult result, bs = new MatchResult(true);
                // A port with a PortName needs a specified PortName matcher, and a port without
                // one needs an unspecified matcher; any other pairing fails.
                if(otherCasted.PortName != null && PortNamePropMatcher.Specified)
                {
                    result = PortNamePropMatcher.Matcher.MatchCompound(otherCasted.PortName.Value);
                }
                else if(otherCasted.PortName == null && !PortNamePropMatcher.Specified)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if(!result.Success)
                {
                    return result;
                }
                bs = bs.Combine(result);
                // FieldName is judged on its own: a port may have a FieldName and no VarName, as
                // long as the matchers are configured the same way.
                if(otherCasted.FieldName != null && FieldNamePropMatcher.Specified)
                {
                    result = FieldNamePropMatcher.Matcher.MatchCompound(otherCasted.FieldName.Value);
                }
                else if(otherCasted.FieldName == null && !FieldNamePropMatcher.Specified)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if(!result.Success)
                {
                    return result;
                }
                bs = bs.Combine(result);
                // VarName is the last optional property; after it only the required DsqInstName
                // remains.
                if(otherCasted.VarName != null && VarNamePropMatcher.Specified)
                {
                    result = VarNamePropMatcher.Matcher.MatchCompound(otherCasted.VarName.Value);
                }
                else if(otherCasted.VarName == null && !VarNamePropMatcher.Specified)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if(!result.Success)
                {
                    return result;
                }
                bs = bs.Combine(result);
                // DsqInstName is checked last, so it is reached only when all three optional names
                // have passed their pairing rule.
                result = DsqInstNamePropMatcher.MatchCompound(otherCasted.DsqInstName);
                if(!result.Success)
                {
                    return result;
                }
                bs = bs.Combine(result);
                // Returns the initial success combined with the four property results in order.
                return bs ;
            }
        }
    }
}
