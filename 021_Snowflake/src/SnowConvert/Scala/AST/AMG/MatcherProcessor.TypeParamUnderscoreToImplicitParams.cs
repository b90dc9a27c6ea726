/*
 * Pattern matchers for several Scala syntax-tree node kinds, each nested in MatcherProcessor and
 * built from per-property sub-matchers passed to its constructor. Each fully shown matcher follows
 * the same path: Match tests a node once and returns one result, MultiMatchCompound lazily
 * enumerates every way the node can match while threading bindings from one property to the next,
 * and GenerateMatchinePattern writes a text pattern in which each sub-matcher appends its own
 * piece. Both matching methods check the node's runtime type first, then visit properties in a
 * fixed order, and the first failing property ends the attempt. Optional properties pair with an
 * OptionMatcher and match only when presence on the node agrees with whether the matcher was
 * specified.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ASTSynthesisAST = global::Zenletia.Common.AST;
using MatchAST = global::Zenletia.Common.Tools.Matching;
using SnowflakeSnowConvertScalaAST_AMG = global::Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.AST.AMG
{
    /// <summary>
    /// Represents class production rules
    /// </summary>
    public abstract partial class MatcherProcessor
        : MatchAST.BaseMatcherProcessor
    {
            
            /// <summary>
            /// Matcher for SclTypeParamUnderscore
            /// </summary>
            public partial class SclTypeParamUnderscoreMatcher : MatchAST.BaseTypeMatcher
            {

                /// <summary>
                /// Stores the five property sub-matchers, which all three methods visit in the
                /// order TypeParamClause, LowerType, UpperType, ViewTypes, ColonTypes. The three
                /// OptionMatcher arguments are compared against optional properties on the node.
                /// The two sequence matchers are applied to the ViewTypes and ColonTypes lists.
                /// </summary>
                public SclTypeParamUnderscoreMatcher(MatchAST.OptionMatcher TypeParamClausePropMatcher, MatchAST.OptionMatcher LowerTypePropMatcher, MatchAST.OptionMatcher UpperTypePropMatcher, MatchAST.ISeqMatcher<SclViewType> ViewTypesPropMatcher, MatchAST.ISeqMatcher<SclColonType> ColonTypesPropMatcher)
                {
                    this.TypeParamClausePropMatcher = TypeParamClausePropMatcher;
                    this.LowerTypePropMatcher = LowerTypePropMatcher;
                    this.UpperTypePropMatcher = UpperTypePropMatcher;
                    this.ViewTypesPropMatcher = ViewTypesPropMatcher;
                    this.ColonTypesPropMatcher = ColonTypesPropMatcher;
                }

                /// <summary>
                /// Single-shot match: the five properties are checked one after another, stopping
                /// at the first failure, and the successful results are folded together into one
                /// result.
                /// </summary>
                public override MatchAST.IMatchResult Match(ASTSynthesisAST.ICompound compound)
                {
                    // The is test is false for any other node kind and also for a null compound,
                    // so both fall through to Fail.
                    if (compound is SnowflakeSnowConvertScalaAST_AMG.SclTypeParamUnderscore)
                    {
                        SnowflakeSnowConvertScalaAST_AMG.SclTypeParamUnderscore modelCasted = ((SnowflakeSnowConvertScalaAST_AMG.SclTypeParamUnderscore)(compound));
                        // The accumulator starts as a success so that each property's result can
                        // be combined into it, whatever the first property turns out to be.
                        MatchAST.IMatchResult rslt = new MatchAST.MatchResult(true);
                        MatchAST.IMatchResult currentRslt;
                        // This part of the prop will be matched
                        if (modelCasted.TypeParamClause.HasValue && this.TypeParamClausePropMatcher.Specified)
                        {
                            // An optional property is decided by three cases: present on the node
                            // and specified in the matcher delegates to the inner matcher; absent
                            // and unspecified counts as a match; any other pairing fails. For
                            // example, a node that has a TypeParamClause, checked by a matcher
                            // whose clause is unspecified, reaches the Fail branch.
                            currentRslt = this.TypeParamClausePropMatcher.Matcher.MatchCompound(modelCasted.TypeParamClause.Value);
                        }
                        else if (!modelCasted.TypeParamClause.HasValue && !this.TypeParamClausePropMatcher.Specified)
                        {
                            // Neither the node nor the matcher has a clause, so this property is
                            // treated as matched.
                            currentRslt = new MatchAST.MatchResult(true);
                        }
                        else
                        {
                            // Exactly one side has the clause: either the node has one that the
                            // matcher does not expect, or the matcher expects one that the node
                            // lacks.
                            currentRslt = MatchAST.MatchResult.Fail;
                        }
                        // Check the result
                        if (!currentRslt.Success)
                        {
                            // Returning the failed result at once means the later properties are
                            // never examined once an earlier one fails.
                            return currentRslt;
                        }
                        // Successful property results accumulate into rslt through Combine, in
                        // property order.
                        rslt = rslt.Combine(currentRslt);
                        // This part of the prop will be matched
                        if (modelCasted.LowerType.HasValue && this.LowerTypePropMatcher.Specified)
                        {
                            // The same three-case option rule, applied to LowerType.
                            currentRslt = this.LowerTypePropMatcher.Matcher.MatchCompound(modelCasted.LowerType.Value);
                        }
                        else if (!modelCasted.LowerType.HasValue && !this.LowerTypePropMatcher.Specified)
                        {
                            currentRslt = new MatchAST.MatchResult(true);
                        }
                        else
                        {
                            // LowerType is present on only one side, so this property fails.
                            currentRslt = MatchAST.MatchResult.Fail;
                        }
                        // Check the result
                        if (!currentRslt.Success)
                        {
                            // A LowerType mismatch stops the match before UpperType and the lists
                            // are examined.
                            return currentRslt;
                        }
                        rslt = rslt.Combine(currentRslt);
                        // This part of the prop will be matched
                        if (modelCasted.UpperType.HasValue && this.UpperTypePropMatcher.Specified)
                        {
                            // The same three-case option rule, applied to UpperType.
                            currentRslt = this.UpperTypePropMatcher.Matcher.MatchCompound(modelCasted.UpperType.Value);
                        }
                        else if (!modelCasted.UpperType.HasValue && !this.UpperTypePropMatcher.Specified)
                        {
                            currentRslt = new MatchAST.MatchResult(true);
                        }
                        else
                        {
                            // UpperType is present on only one side, so this property fails.
                            currentRslt = MatchAST.MatchResult.Fail;
                        }
                        // Check the result
                        if (!currentRslt.Success)
                        {
                            return currentRslt;
                        }
                        // After this point all three optional properties have matched, and only
                        // the two list properties remain.
                        rslt = rslt.Combine(currentRslt);
                        // ViewTypes is a list, so it bypasses the option rule; the sequence
                        // matcher is asked to match it starting at index 0, and it alone decides
                        // how an empty list fares.
                        currentRslt = this.ViewTypesPropMatcher.Match(0, modelCasted.ViewTypes);
                        if (!currentRslt.Success)
                        {
                            return currentRslt;
                        }
                        rslt = rslt.Combine(currentRslt);
                        // ColonTypes is matched from index 0 in the same way, and only after every
                        // earlier property has succeeded.
                        currentRslt = this.ColonTypesPropMatcher.Match(0, modelCasted.ColonTypes);
                        if (!currentRslt.Success)
                        {
                            return currentRslt;
                        }
                        rslt = rslt.Combine(currentRslt);
                        // This is reached only when all five properties succeeded; the result is
                        // the combination of all five.
                        return rslt;
                    }
                    else
                    {
                        // Wrong node kind: no property is examined.
                        return MatchAST.MatchResult.Fail;
                    }
                }

                /// <summary>
                /// Lazily yields every combined binding for which all five properties match,
                /// starting from currBs and visiting properties in the same order as Match. Each
                /// property's matcher receives the binding chosen by the enclosing loop, so the
                /// nested loops form a cross product. For example, if TypeParamClause yields two
                /// bindings and every later step yields exactly one, two results come out.
                /// </summary>
                public override IEnumerable<MatchAST.IMatchResult> MultiMatchCompound(ASTSynthesisAST.ICompound compound, MatchAST.IMatchResult currBs, MatchAST.IMatchContext ctxt)
                {
                    // currentBindings is reassigned at each nesting level before the next property
                    // is matched, so each inner call starts from the binding picked by its own
                    // enclosing loop.
                    MatchAST.IMatchResult currentBindings = currBs;
                    // A node of another kind yields an empty sequence rather than a failure value.
                    if (compound is SnowflakeSnowConvertScalaAST_AMG.SclTypeParamUnderscore)
                    {
                        SnowflakeSnowConvertScalaAST_AMG.SclTypeParamUnderscore modelCasted = ((SnowflakeSnowConvertScalaAST_AMG.SclTypeParamUnderscore)(compound));
                        IEnumerable<MatchAST.IMatchResult> finalBindings_1;
                        // This part of the prop will be matched
                        if (modelCasted.TypeParamClause.HasValue && this.TypeParamClausePropMatcher.Specified)
                        {
                            // The clause is present and expected, so the inner matcher enumerates
                            // its bindings from the incoming ones, using the same context.
                            finalBindings_1 = this.TypeParamClausePropMatcher.Matcher.MultiMatchCompound(modelCasted.TypeParamClause.Value, currentBindings, ctxt);
                        }
                        else if(modelCasted.TypeParamClause.HasValue || this.TypeParamClausePropMatcher.Specified)
                        {
                            // One side has the clause and the other does not, so no binding can
                            // exist and the sequence ends empty.
                            yield break;
                        }
                        else
                        {
                            // Both sides lack the clause, so the incoming bindings pass through
                            // unchanged as a one-element sequence and the nested loops still run
                            // once.
                            finalBindings_1 = MatchAST.MatchResult.SingleElementSequence(currentBindings);
                        }
                        foreach (MatchAST.IMatchResult finalBinding_1 in finalBindings_1)
                        {
                            IEnumerable<MatchAST.IMatchResult> finalBindings_2;
                            // Later properties extend this particular TypeParamClause binding.
                            currentBindings = finalBinding_1;
                            // This part of the prop will be matched
                            if (modelCasted.LowerType.HasValue && this.LowerTypePropMatcher.Specified)
                            {
                                // The same option rule as above, applied to LowerType and fed the
                                // current binding.
                                finalBindings_2 = this.LowerTypePropMatcher.Matcher.MultiMatchCompound(modelCasted.LowerType.Value, currentBindings, ctxt);
                            }
                            else if(!modelCasted.LowerType.HasValue && !this.LowerTypePropMatcher.Specified)
                            {
                                // No LowerType on either side, so the current binding passes
                                // through as a single element.
                                finalBindings_2 = MatchAST.MatchResult.SingleElementSequence(currentBindings);
                            }
                            else
                            {
                                // The mismatch does not depend on finalBinding_1, so leaving the
                                // loop on its first pass ends the enumeration with nothing
                                // yielded, the same outcome as a yield break.
                                break;
                            }
                            foreach (MatchAST.IMatchResult finalBinding_2 in finalBindings_2)
                            {
                                IEnumerable<MatchAST.IMatchResult> finalBindings_3;
                                // Later properties extend this particular LowerType binding.
                                currentBindings = finalBinding_2;
                                // This part of the prop will be matched
                                if (modelCasted.UpperType.HasValue && this.UpperTypePropMatcher.Specified)
                                {
                                    // The same option rule, applied to UpperType.
                                    finalBindings_3 = this.UpperTypePropMatcher.Matcher.MultiMatchCompound(modelCasted.UpperType.Value, currentBindings, ctxt);
                                }
                                else if(!modelCasted.UpperType.HasValue && !this.UpperTypePropMatcher.Specified)
                                {
                                    // No UpperType on either side, so the current binding passes
                                    // through as a single element.
                                    finalBindings_3 = MatchAST.MatchResult.SingleElementSequence(currentBindings);
                                }
                                else
                                {
                                    // UpperType is present on only one side; ending the iterator
                                    // here yields nothing further.
                                    yield break;
                                }
                                foreach (MatchAST.IMatchResult finalBinding_3 in finalBindings_3)
                                {
                                    currentBindings = finalBinding_3;
                                    // The sequence matcher enumerates the ways ViewTypes matches
                                    // from index 0, each extending the binding from the three
                                    // optional properties.
                                    foreach(MatchAST.IMatchResult finalBinding_4 in this.ViewTypesPropMatcher.MultiMatch(0, modelCasted.ViewTypes, currentBindings, ctxt))
                                    {
                                        currentBindings = finalBinding_4;
                                        // ColonTypes is matched last, extending each ViewTypes
                                        // binding in turn.
                                        foreach(MatchAST.IMatchResult finalBinding_5 in this.ColonTypesPropMatcher.MultiMatch(0, modelCasted.ColonTypes, currentBindings, ctxt))
                                        {
                                            currentBindings = finalBinding_5;
                                            // Each yielded value carries the bindings accumulated
                                            // across all five properties.
                                            yield return currentBindings;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                /// <summary>
                /// Writes a pattern of the form (SclTypeParamUnderscore _: ((@`_.TypeParamClause`
                /// :P1)&amp;(@`_.LowerType` :P2)&amp;...&amp;(@`_.ColonTypes` :P5))), where each Pi
                /// is the text appended by the matching sub-matcher. The property order matches the
                /// order used by the two matching methods.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SclTypeParamUnderscore _");
                    builder.Append(": (");
                    builder.Append("(");
                    // Each property group is labelled with its path on the node, then the
                    // sub-matcher appends its own pattern text inside the parentheses.
                    builder.Append("@`_.TypeParamClause` :");
                    this.TypeParamClausePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.LowerType` :");
                    this.LowerTypePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.UpperType` :");
                    this.UpperTypePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.ViewTypes` :");
                    this.ViewTypesPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.ColonTypes` :");
                    this.ColonTypesPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    // These two closers balance the parenthesis opened after the colon and the one
                    // that opened the whole pattern.
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            
            /// <summary>
            /// Matcher for SclTypeFunctionArgTypes
            /// </summary>
            public class SclTypeFunctionArgTypesMatcher : MatchAST.BaseTypeMatcher
            {
                    
                    /// <summary>
                    /// Sub-matcher for the required FunctionArgTypes property; it is called
                    /// directly on the value, with no presence check.
                    /// </summary>
                    private MatchAST.IMatcher FunctionArgTypesPropMatcher;
                    
                    /// <summary>
                    /// Sub-matcher for the required Type property, which is consulted only after
                    /// FunctionArgTypes matches.
                    /// </summary>
                    private MatchAST.IMatcher TypePropMatcher;

                /// <summary>
                /// Both sub-matchers are required, and both matching methods visit them in the
                /// order FunctionArgTypes, then Type.
                /// </summary>
                public SclTypeFunctionArgTypesMatcher(MatchAST.IMatcher FunctionArgTypesPropMatcher, MatchAST.IMatcher TypePropMatcher)
                {
                    this.FunctionArgTypesPropMatcher = FunctionArgTypesPropMatcher;
                    this.TypePropMatcher = TypePropMatcher;
                }

                /// <summary>
                /// Matches FunctionArgTypes and then Type; the first failure is returned as is, and
                /// otherwise both results are combined.
                /// </summary>
                public override MatchAST.IMatchResult Match(ASTSynthesisAST.ICompound compound)
                {
                    if (compound is SnowflakeSnowConvertScalaAST_AMG.SclTypeFunctionArgTypes)
                    {
                        SnowflakeSnowConvertScalaAST_AMG.SclTypeFunctionArgTypes modelCasted = ((SnowflakeSnowConvertScalaAST_AMG.SclTypeFunctionArgTypes)(compound));
                        MatchAST.IMatchResult rslt = new MatchAST.MatchResult(true);
                        MatchAST.IMatchResult currentRslt;
                        // A FunctionArgTypes failure returns before Type is looked at.
                        currentRslt = this.FunctionArgTypesPropMatcher.MatchCompound(modelCasted.FunctionArgTypes);
                        if (!currentRslt.Success)
                        {
                            return currentRslt;
                        }
                        rslt = rslt.Combine(currentRslt);
                        // Type is matched only after FunctionArgTypes has succeeded.
                        currentRslt = this.TypePropMatcher.MatchCompound(modelCasted.Type);
                        if (!currentRslt.Success)
                        {
                            return currentRslt;
                        }
                        rslt = rslt.Combine(currentRslt);
                        // This is reached only when both properties matched.
                        return rslt;
                    }
                    else
                    {
                        // Any other node kind, including a null compound, fails without examining
                        // properties.
                        return MatchAST.MatchResult.Fail;
                    }
                }

                /// <summary>
                /// Yields one result for each pair of bindings: every FunctionArgTypes binding is
                /// extended by every Type binding that starts from it. For example, 2 bindings for
                /// FunctionArgTypes and 3 for each Type call give 6 results.
                /// </summary>
                public override IEnumerable<MatchAST.IMatchResult> MultiMatchCompound(ASTSynthesisAST.ICompound compound, MatchAST.IMatchResult currBs, MatchAST.IMatchContext ctxt)
                {
                    MatchAST.IMatchResult currentBindings = currBs;
                    // A node of another kind yields an empty sequence.
                    if (compound is SnowflakeSnowConvertScalaAST_AMG.SclTypeFunctionArgTypes)
                    {
                        SnowflakeSnowConvertScalaAST_AMG.SclTypeFunctionArgTypes modelCasted = ((SnowflakeSnowConvertScalaAST_AMG.SclTypeFunctionArgTypes)(compound));
                        foreach(MatchAST.IMatchResult finalBinding_1 in this.FunctionArgTypesPropMatcher.MultiMatchCompound(modelCasted.FunctionArgTypes, currentBindings, ctxt))
                        {
                            currentBindings = finalBinding_1;
                            // The Type matcher starts from the FunctionArgTypes binding chosen by
                            // the outer loop, not from currBs.
                            foreach(MatchAST.IMatchResult finalBinding_2 in this.TypePropMatcher.MultiMatchCompound(modelCasted.Type, currentBindings, ctxt))
                            {
                                currentBindings = finalBinding_2;
                                // Each yielded value carries the bindings from both properties.
                                yield return currentBindings;
                            }
                        }
                    }
                }

                /// <summary>
                /// Writes (SclTypeFunctionArgTypes _: ((@`_.FunctionArgTypes` :A)&amp;(@`_.Type`
                /// :B))), where A and B are the texts appended by the two sub-matchers.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SclTypeFunctionArgTypes _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.FunctionArgTypes` :");
                    this.FunctionArgTypesPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Type` :");
                    this.TypePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            
            /// <summary>
            /// Matcher for SclTypeInfixType
            /// </summary>
            public class SclTypeInfixTypeMatcher : MatchAST.BaseTypeMatcher
            {
                    
                    /// <summary>
                    /// Sub-matcher for the required InfixType property.
                    /// </summary>
                    private MatchAST.IMatcher InfixTypePropMatcher;
                    
                    /// <summary>
                    /// Option sub-matcher for ExistentialClause; the property matches only when the
                    /// node's presence of the clause agrees with whether this matcher is specified.
                    /// </summary>
                    private MatchAST.OptionMatcher ExistentialClausePropMatcher;

                /// <summary>
                /// Stores the required InfixType matcher and the option matcher for
                /// ExistentialClause; both matching methods check InfixType first.
                /// </summary>
                public SclTypeInfixTypeMatcher(MatchAST.IMatcher InfixTypePropMatcher, MatchAST.OptionMatcher ExistentialClausePropMatcher)
                {
                    this.InfixTypePropMatcher = InfixTypePropMatcher;
                    this.ExistentialClausePropMatcher = ExistentialClausePropMatcher;
                }

                /// <summary>
                /// Matches InfixType, then applies the three-case option rule to ExistentialClause,
                /// returning the first failure or the combination of both results.
                /// </summary>
                public override MatchAST.IMatchResult Match(ASTSynthesisAST.ICompound compound)
                {
                    if (compound is SnowflakeSnowConvertScalaAST_AMG.SclTypeInfixType)
                    {
                        SnowflakeSnowConvertScalaAST_AMG.SclTypeInfixType modelCasted = ((SnowflakeSnowConvertScalaAST_AMG.SclTypeInfixType)(compound));
                        MatchAST.IMatchResult rslt = new MatchAST.MatchResult(true);
                        MatchAST.IMatchResult currentRslt;
                        // InfixType is required, so its matcher is called directly on the value.
                        currentRslt = this.InfixTypePropMatcher.MatchCompound(modelCasted.InfixType);
                        if (!currentRslt.Success)
                        {
                            // An InfixType failure returns before ExistentialClause is considered.
                            return currentRslt;
                        }
                        rslt = rslt.Combine(currentRslt);
                        // This part of the prop will be matched
                        if (modelCasted.ExistentialClause.HasValue && this.ExistentialClausePropMatcher.Specified)
                        {
                            // Present and specified: the inner matcher decides the result. For
                            // example, a node with no clause checked by a specified matcher
                            // reaches Fail below.
                            currentRslt = this.ExistentialClausePropMatcher.Matcher.MatchCompound(modelCasted.ExistentialClause.Value);
                        }
                        else if (!modelCasted.ExistentialClause.HasValue && !this.ExistentialClausePropMatcher.Specified)
                        {
                            // Neither side has an existential clause, so this property is treated
                            // as matched.
                            currentRslt = new MatchAST.MatchResult(true);
                        }
                        else
                        {
                            // The clause is present on only one side, so this property fails.
                            currentRslt = MatchAST.MatchResult.Fail;
                        }
                        // Check the result
                        if (!currentRslt.Success)
                        {
                            return currentRslt;
                        }
                        rslt = rslt.Combine(currentRslt);
                        // This is reached only when both properties matched.
                        return rslt;
                    }
                    else
                    {
                        // Any other node kind, including a null compound, fails immediately.
                        return MatchAST.MatchResult.Fail;
                    }
                }

                /// <summary>
                /// Yields each InfixType binding extended by the ExistentialClause step, under the
                /// same option rule as Match.
                /// </summary>
                public override IEnumerable<MatchAST.IMatchResult> MultiMatchCompound(ASTSynthesisAST.ICompound compound, MatchAST.IMatchResult currBs, MatchAST.IMatchContext ctxt)
                {
                    MatchAST.IMatchResult currentBindings = currBs;
                    // A node of another kind yields an empty sequence.
                    if (compound is SnowflakeSnowConvertScalaAST_AMG.SclTypeInfixType)
                    {
                        SnowflakeSnowConvertScalaAST_AMG.SclTypeInfixType modelCasted = ((SnowflakeSnowConvertScalaAST_AMG.SclTypeInfixType)(compound));
                        foreach (MatchAST.IMatchResult finalBinding_1 in this.InfixTypePropMatcher.MultiMatchCompound(modelCasted.InfixType, currentBindings, ctxt))
                        {
                            IEnumerable<MatchAST.IMatchResult> finalBindings_2;
                            currentBindings = finalBinding_1;
                            // This part of the prop will be matched
                            if (modelCasted.ExistentialClause.HasValue && this.ExistentialClausePropMatcher.Specified)
                            {
                                // The clause is present and expected, so its matcher enumerates
                                // bindings from the current InfixType binding.
                                finalBindings_2 = this.ExistentialClausePropMatcher.Matcher.MultiMatchCompound(modelCasted.ExistentialClause.Value, currentBindings, ctxt);
                            }
                            else if(!modelCasted.ExistentialClause.HasValue && !this.ExistentialClausePropMatcher.Specified)
                            {
                                // Neither side has a clause, so the InfixType binding passes
                                // through unchanged as a single element.
                                finalBindings_2 = MatchAST.MatchResult.SingleElementSequence(currentBindings);
                            }
                            else
                            {
                                // The clause mismatch does not depend on the InfixType binding, so
                                // leaving the loop on its first pass ends the enumeration with no
                                // results.
                                break;
                            }
                            foreach (MatchAST.IMatchResult finalBinding_2 in finalBindings_2)
                            {
                                currentBindings = finalBinding_2;
                                // Each yielded value carries the bindings from both properties.
                                yield return currentBindings;
                            }
                        }
                    }
                }

                /// <summary>
                /// Writes (SclTypeInfixType _: ((@`_.InfixType` :A)&amp;(@`_.ExistentialClause`
                /// :B))), where B is whatever the option matcher appends for itself.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SclTypeInfixType _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.InfixType` :");
                    this.InfixTypePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.ExistentialClause` :");
                    this.ExistentialClausePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            
            /// <summary>
            /// Matcher for SclParamTypeLambda
            /// </summary>
            public class SclParamTypeLambdaMatcher : MatchAST.BaseTypeMatcher
            {
                    
                    /// <summary>
                    /// Sub-matcher for the single required Type property of the node.
                    /// </summary>
                    private MatchAST.IMatcher TypePropMatcher;

                /// <summary>
                /// Accepts only SclParamTypeLambda nodes; the matchers for SclParamTypeType and
                /// SclParamTypeTypeAsterix have the same shape, so the node's concrete kind alone
                /// decides which of the three can succeed.
                /// </summary>
                public SclParamTypeLambdaMatcher(MatchAST.IMatcher TypePropMatcher)
                {
                    this.TypePropMatcher = TypePropMatcher;
                }

                /// <summary>
                /// With only one property, the result is the Type matcher's result: its failure is
                /// returned as is, and its success is combined into an initial success.
                /// </summary>
                public override MatchAST.IMatchResult Match(ASTSynthesisAST.ICompound compound)
                {
                    if (compound is SnowflakeSnowConvertScalaAST_AMG.SclParamTypeLambda)
                    {
                        SnowflakeSnowConvertScalaAST_AMG.SclParamTypeLambda modelCasted = ((SnowflakeSnowConvertScalaAST_AMG.SclParamTypeLambda)(compound));
                        MatchAST.IMatchResult rslt = new MatchAST.MatchResult(true);
                        MatchAST.IMatchResult currentRslt;
                        // Type is required, so its matcher is called directly on the value.
                        currentRslt = this.TypePropMatcher.MatchCompound(modelCasted.Type);
                        if (!currentRslt.Success)
                        {
                            return currentRslt;
                        }
                        rslt = rslt.Combine(currentRslt);
                        return rslt;
                    }
                    else
                    {
                        // Any other node kind, including a null compound, fails without calling
                        // the Type matcher.
                        return MatchAST.MatchResult.Fail;
                    }
                }

                /// <summary>
                /// Yields exactly the bindings the Type matcher produces from currBs, one result
                /// per Type binding.
                /// </summary>
                public override IEnumerable<MatchAST.IMatchResult> MultiMatchCompound(ASTSynthesisAST.ICompound compound, MatchAST.IMatchResult currBs, MatchAST.IMatchContext ctxt)
                {
                    MatchAST.IMatchResult currentBindings = currBs;
                    // A node of another kind yields an empty sequence.
                    if (compound is SnowflakeSnowConvertScalaAST_AMG.SclParamTypeLambda)
                    {
                        SnowflakeSnowConvertScalaAST_AMG.SclParamTypeLambda modelCasted = ((SnowflakeSnowConvertScalaAST_AMG.SclParamTypeLambda)(compound));
                        foreach (MatchAST.IMatchResult finalBinding_1 in this.TypePropMatcher.MultiMatchCompound(modelCasted.Type, currentBindings, ctxt))
                        {
                            currentBindings = finalBinding_1;
                            yield return currentBindings;
                        }
                    }
                }

                /// <summary>
                /// Writes (SclParamTypeLambda _: ((@`_.Type` :A))), where A is appended by the Type
                /// matcher.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SclParamTypeLambda _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Type` :");
                    this.TypePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            
            /// <summary>
            /// Matcher for SclParamTypeType
            /// </summary>
            public class SclParamTypeTypeMatcher : MatchAST.BaseTypeMatcher
            {
                    
                    /// <summary>
                    /// Sub-matcher for the single required Type property.
                    /// </summary>
                    private MatchAST.IMatcher TypePropMatcher;

                /// <summary>
                /// Accepts only SclParamTypeType nodes; otherwise it behaves like the lambda and
                /// asterisk variants.
                /// </summary>
                public SclParamTypeTypeMatcher(MatchAST.IMatcher TypePropMatcher)
                {
                    this.TypePropMatcher = TypePropMatcher;
                }

                /// <summary>
                /// The result is the Type matcher's result, wrapped in the usual type check and
                /// combined into an initial success.
                /// </summary>
                public override MatchAST.IMatchResult Match(ASTSynthesisAST.ICompound compound)
                {
                    if (compound is SnowflakeSnowConvertScalaAST_AMG.SclParamTypeType)
                    {
                        SnowflakeSnowConvertScalaAST_AMG.SclParamTypeType modelCasted = ((SnowflakeSnowConvertScalaAST_AMG.SclParamTypeType)(compound));
                        MatchAST.IMatchResult rslt = new MatchAST.MatchResult(true);
                        MatchAST.IMatchResult currentRslt;
                        // Type is matched directly, since the property is not optional.
                        currentRslt = this.TypePropMatcher.MatchCompound(modelCasted.Type);
                        if (!currentRslt.Success)
                        {
                            return currentRslt;
                        }
                        rslt = rslt.Combine(currentRslt);
                        return rslt;
                    }
                    else
                    {
                        // Any other node kind, including a null compound, fails.
                        return MatchAST.MatchResult.Fail;
                    }
                }

                /// <summary>
                /// Yields one result per binding the Type matcher produces from currBs.
                /// </summary>
                public override IEnumerable<MatchAST.IMatchResult> MultiMatchCompound(ASTSynthesisAST.ICompound compound, MatchAST.IMatchResult currBs, MatchAST.IMatchContext ctxt)
                {
                    MatchAST.IMatchResult currentBindings = currBs;
                    // A node of another kind yields an empty sequence.
                    if (compound is SnowflakeSnowConvertScalaAST_AMG.SclParamTypeType)
                    {
                        SnowflakeSnowConvertScalaAST_AMG.SclParamTypeType modelCasted = ((SnowflakeSnowConvertScalaAST_AMG.SclParamTypeType)(compound));
                        foreach (MatchAST.IMatchResult finalBinding_1 in this.TypePropMatcher.MultiMatchCompound(modelCasted.Type, currentBindings, ctxt))
                        {
                            currentBindings = finalBinding_1;
                            yield return currentBindings;
                        }
                    }
                }

                /// <summary>
                /// Writes (SclParamTypeType _: ((@`_.Type` :A))).
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SclParamTypeType _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Type` :");
                    this.TypePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            
            /// <summary>
            /// Matcher for SclParamTypeTypeAsterix
            /// </summary>
            public class SclParamTypeTypeAsterixMatcher : MatchAST.BaseTypeMatcher
            {
                    
                    /// <summary>
                    /// Sub-matcher for the single required Type property.
                    /// </summary>
                    private MatchAST.IMatcher TypePropMatcher;

                /// <summary>
                /// Accepts only SclParamTypeTypeAsterix nodes; its structure matches the other two
                /// param-type matchers.
                /// </summary>
                public SclParamTypeTypeAsterixMatcher(MatchAST.IMatcher TypePropMatcher)
                {
                    this.TypePropMatcher = TypePropMatcher;
                }

                /// <summary>
                /// The result is the Type matcher's result, returned as is on failure and combined
                /// into an initial success otherwise.
                /// </summary>
                public override MatchAST.IMatchResult Match(ASTSynthesisAST.ICompound compound)
                {
                    if (compound is SnowflakeSnowConvertScalaAST_AMG.SclParamTypeTypeAsterix)
                    {
                        SnowflakeSnowConvertScalaAST_AMG.SclParamTypeTypeAsterix modelCasted = ((SnowflakeSnowConvertScalaAST_AMG.SclParamTypeTypeAsterix)(compound));
                        MatchAST.IMatchResult rslt = new MatchAST.MatchResult(true);
                        MatchAST.IMatchResult currentRslt;
                        // Type is matched directly, since the property is not optional.
                        currentRslt = this.TypePropMatcher.MatchCompound(modelCasted.Type);
                        if (!currentRslt.Success)
                        {
                            return currentRslt;
                        }
                        rslt = rslt.Combine(currentRslt);
                        return rslt;
                    }
                    else
                    {
                        // Any other node kind, including a null compound, fails.
                        return MatchAST.MatchResult.Fail;
                    }
                }

                /// <summary>
                /// Yields one result per binding the Type matcher produces from currBs.
                /// </summary>
                public override IEnumerable<MatchAST.IMatchResult> MultiMatchCompound(ASTSynthesisAST.ICompound compound, MatchAST.IMatchResult currBs, MatchAST.IMatchContext ctxt)
                {
                    MatchAST.IMatchResult currentBindings = currBs;
                    // A node of another kind yields an empty sequence.
                    if (compound is SnowflakeSnowConvertScalaAST_AMG.SclParamTypeTypeAsterix)
                    {
                        SnowflakeSnowConvertScalaAST_AMG.SclParamTypeTypeAsterix modelCasted = ((SnowflakeSnowConvertScalaAST_AMG.SclParamTypeTypeAsterix)(compound));
                        foreach (MatchAST.IMatchResult finalBinding_1 in this.TypePropMatcher.MultiMatchCompound(modelCasted.Type, currentBindings, ctxt))
                        {
                            currentBindings = finalBinding_1;
                            yield return currentBindings;
                        }
                    }
                }

                /// <summary>
                /// Writes (SclParamTypeTypeAsterix _: ((@`_.Type` :A))).
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SclParamTypeTypeAsterix _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Type` :");
                    this.TypePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            
            /// <summary>
            /// Matcher for SclAssignExpr
            /// </summary>
            public class SclAssignExprMatcher : MatchAST.BaseTypeMatcher
            {
                    
                    /// <summary>
                    /// Sub-matcher for the required Expr property.
                    /// </summary>
                    private MatchAST.IMatcher ExprPropMatcher;

                /// <summary>
                /// The single Expr sub-matcher decides every outcome once the node's kind is
                /// confirmed.
                /// </summary>
                public SclAssignExprMatcher(MatchAST.IMatcher ExprPropMatcher)
                {
                    this.ExprPropMatcher = ExprPropMatcher;
                }

                /// <summary>
                /// Matches SclAssignExpr nodes by delegating to the Expr matcher; a failure is
                /// returned as is, and a success is combined into an initial success.
                /// </summary>
                public override MatchAST.IMatchResult Match(ASTSynthesisAST.ICompound compound)
                {
                    if (compound is SnowflakeSnowConvertScalaAST_AMG.SclAssignExpr)
                    {
                        SnowflakeSnowConvertScalaAST_AMG.SclAssignExpr modelCasted = ((SnowflakeSnowConvertScalaAST_AMG.SclAssignExpr)(compound));
                        MatchAST.IMatchResult rslt = new MatchAST.MatchResult(true);
                        MatchAST.IMatchResult currentRslt;
                        // Expr is required, so its matcher is called directly on the value.
                        currentRslt = this.ExprPropMatcher.MatchCompound(modelCasted.Expr);
                        if (!currentRslt.Success)
                        {
                            return currentRslt;
                        }
                        rslt = rslt.Combine(currentRslt);
                        return rslt;
                    }
                    else
                    {
                        // Any other node kind, including a null compound, fails.
                        return MatchAST.MatchResult.Fail;
                    }
                }

                /// <summary>
                /// Yields one result per binding the Expr matcher produces from currBs.
                /// </summary>
                public override IEnumerable<MatchAST.IMatchResult> MultiMatchCompound(ASTSynthesisAST.ICompound compound, MatchAST.IMatchResult currBs, MatchAST.IMatchContext ctxt)
                {
                    MatchAST.IMatchResult currentBindings = currBs;
                    // A node of another kind yields an empty sequence.
                    if (compound is SnowflakeSnowConvertScalaAST_AMG.SclAssignExpr)
                    {
                        SnowflakeSnowConvertScalaAST_AMG.SclAssignExpr modelCasted = ((SnowflakeSnowConvertScalaAST_AMG.SclAssignExpr)(compound));
                        foreach (MatchAST.IMatchResult finalBinding_1 in this.ExprPropMatcher.MultiMatchCompound(modelCasted.Expr, currentBindings, ctxt))
                        {
                            currentBindings = finalBinding_1;
                            yield return currentBindings;
                        }
                    }
                }

                /// <summary>
                /// Writes (SclAssignExpr _: ((@`_.Expr` :A))).
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SclAssignExpr _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Expr` :");
                    this.ExprPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            
            /// <summary>
            /// Matcher for SclColonParamType
            /// </summary>
            public class SclColonParamTypeMatcher : MatchAST.BaseTypeMatcher
            {
                    
                    /// <summary>
                    /// Sub-matcher for the required ParamType property.
                    /// </summary>
                    private MatchAST.IMatcher ParamTypePropMatcher;

                /// <summary>
                /// The single ParamType sub-matcher decides every outcome once the node's kind is
                /// confirmed.
                /// </summary>
                public SclColonParamTypeMatcher(MatchAST.IMatcher ParamTypePropMatcher)
                {
                    this.ParamTypePropMatcher = ParamTypePropMatcher;
                }

                /// <summary>
                /// Matches SclColonParamType nodes by delegating to the ParamType matcher; a
                /// failure is returned as is, and a success is combined into an initial success.
                /// </summary>
                public override MatchAST.IMatchResult Match(ASTSynthesisAST.ICompound compound)
                {
                    if (compound is SnowflakeSnowConvertScalaAST_AMG.SclColonParamType)
                    {
                        SnowflakeSnowConvertScalaAST_AMG.SclColonParamType modelCasted = ((SnowflakeSnowConvertScalaAST_AMG.SclColonParamType)(compound));
                        MatchAST.IMatchResult rslt = new MatchAST.MatchResult(true);
                        MatchAST.IMatchResult currentRslt;
                        // ParamType is required, so its matcher is called directly on the value.
                        currentRslt = this.ParamTypePropMatcher.MatchCompound(modelCasted.ParamType);
                        if (!currentRslt.Success)
                        {
                            return currentRslt;
                        }
                        rslt = rslt.Combine(currentRslt);
                        return rslt;
                    }
                    else
                    {
                        // Any other node kind, including a null compound, fails.
                        return MatchAST.MatchResult.Fail;
                    }
                }

                /// <summary>
                /// Yields one result per binding the ParamType matcher produces from currBs.
                /// </summary>
                public override IEnumerable<MatchAST.IMatchResult> MultiMatchCompound(ASTSynthesisAST.ICompound compound, MatchAST.IMatchResult currBs, MatchAST.IMatchContext ctxt)
                {
                    MatchAST.IMatchResult currentBindings = currBs;
                    // A node of another kind yields an empty sequence.
                    if (compound is SnowflakeSnowConvertScalaAST_AMG.SclColonParamType)
                    {
                        SnowflakeSnowConvertScalaAST_AMG.SclColonParamType modelCasted = ((SnowflakeSnowConvertScalaAST_AMG.SclColonParamType)(compound));
                        foreach (MatchAST.IMatchResult finalBinding_1 in this.ParamTypePropMatcher.MultiMatchCompound(modelCasted.ParamType, currentBindings, ctxt))
                        {
                            currentBindings = finalBinding_1;
                            yield return currentBindings;
                        }
                    }
                }

                /// <summary>
                /// Writes (SclColonParamType _: ((@`_.ParamType` :A))).
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SclColonParamType _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.ParamType` :");
                    this.ParamTypePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            
            /// <summary>
            /// Matcher for SclFunTypeParamClause
            /// </summary>
            public class SclFunTypeParamClauseMatcher : MatchAST.BaseTypeMatcher
            {
                    
                    /// <summary>
                    /// Sequence matcher over the node's TypeParams list of SclTypeParam elements.
                    /// </summary>
                    private MatchAST.ISeqMatcher<SclTypeParam> TypeParamsPropMatcher;

                /// <summary>
                /// Stores the sequence matcher that both matching methods apply to TypeParams from
                /// index 0.
                /// </summary>
                public SclFunTypeParamClauseMatcher(MatchAST.ISeqMatcher<SclTypeParam> TypeParamsPropMatcher)
                {
                    this.TypeParamsPropMatcher = TypeParamsPropMatcher;
                }

                /// <summary>
                /// Matches SclFunTypeParamClause nodes by running the sequence matcher over
                /// TypeParams from the start of the list; how the list's length or emptiness
                /// affects the outcome is up to that matcher.
                /// </summary>
                public override MatchAST.IMatchResult Match(ASTSynthesisAST.ICompound compound)
                {
                    if (compound is SnowflakeSnowConvertScalaAST_AMG.SclFunTypeParamClause)
                    {
                        SnowflakeSnowConvertScalaAST_AMG.SclFunTypeParamClause modelCasted = ((SnowflakeSnowConvertScalaAST_AMG.SclFunTypeParamClause)(compound));
                        MatchAST.IMatchResult rslt = new MatchAST.MatchResult(true);
                        MatchAST.IMatchResult currentRslt;
                        // Index 0 starts the sequence match at the first type parameter.
                        currentRslt = this.TypeParamsPropMatcher.Match(0, modelCasted.TypeParams);
                        if (!currentRslt.Success)
                        {
                            return currentRslt;
                        }
                        rslt = rslt.Combine(currentRslt);
                        return rslt;
                    }
                    else
                    {
                        // Any other node kind, including a null compound, fails.
                        return MatchAST.MatchResult.Fail;
                    }
                }

                /// <summary>
                /// Yields every binding the sequence matcher finds for TypeParams from index 0,
                /// starting from currBs and using the given context.
                /// </summary>
                public override IEnumerable<MatchAST.IMatchResult> MultiMatchCompound(ASTSynthesisAST.ICompound compound, MatchAST.IMatchResult currBs, MatchAST.IMatchContext ctxt)
                {
                    MatchAST.IMatchResult currentBindings = currBs;
                    // A node of another kind yields an empty sequence.
                    if (compound is SnowflakeSnowConvertScalaAST_AMG.SclFunTypeParamClause)
                    {
                        SnowflakeSnowConvertScalaAST_AMG.SclFunTypeParamClause modelCasted = ((SnowflakeSnowConvertScalaAST_AMG.SclFunTypeParamClause)(compound));
                        foreach(MatchAST.IMatchResult finalBinding_1 in this.TypeParamsPropMatcher.MultiMatch(0, modelCasted.TypeParams, currentBindings, ctxt))
                        {
                            currentBindings = finalBinding_1;
                            yield return currentBindings;
                        }
                    }
                }

                /// <summary>
                /// Writes (SclFunTypeParamClause _: ((@`_.TypeParams` :A))), where A is the
                /// sequence matcher's own pattern text.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SclFunTypeParamClause _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.TypeParams` :");
                    this.TypeParamsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            
            /// <summary>
            /// Matcher for SclImplicitParams
            /// </summary>
            public partial class SclImplicitParamsMatcher : MatchAST.BaseTypeMatcher
            {
                    
                    /// <summary>
                    /// Option sub-matcher for the optional Params property, following the same
                    /// presence rule as the other option matchers.
                    /// </summary>
                    private MatchAST.OptionMatcher ParamsPropMatcher;

                /// <summary>
                /// Stores the option matcher for Params.
                /// </summary>
                public SclImplicitParamsMatcher(MatchAST.OptionMatcher ParamsPropMatcher)
                {
                    this.ParamsPropMatcher = ParamsPropMatcher;
                }
            }
    }
}
