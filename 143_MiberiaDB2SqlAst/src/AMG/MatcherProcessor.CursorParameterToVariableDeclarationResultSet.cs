/*
 * Checks whether a syntax-tree node has a given DB2 node type and whether each of its properties
 * satisfies a sub-matcher, and writes the same test out as a textual pattern. Each matcher tests
 * its node's properties in a fixed order and stops at the first failure. `Match` gives one result,
 * built by combining the results of all properties. `MultiMatchCompound` lazily yields every
 * result that can be reached by passing the current result through each property's sub-matcher in
 * turn, so one node can produce several alternative results. An optional property passes only when
 * its value and its matcher are both present or both absent.
 */
using Zenletia.Common.AST;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.Tools.Matching;
using System.Collections.Immutable;
using static Miberia.DB2.Sql.Ast.AMG.MatcherProcessor;

namespace Miberia.DB2.Sql.Ast.AMG
{
    /// <summary> 
    /// The Matcher definition of the Abstract model for 
    /// the language DB2_SQL.
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class Db2CursorParameterDeclarationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Writes the pattern for a cursor parameter declaration: its ParameterName and Type
            /// clauses, joined with "&amp;", inside the node-type header. Each sub-matcher appends
            /// its own text to the same builder, so the order of calls sets the order of the text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2CursorParameterDeclaration _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ParameterName` :");
                this.ParameterNamePropMatcher.GenerateMatchinePattern(builder);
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
        /// Matches a cursor value constructor. It takes one sub-matcher per property and checks
        /// them in this order: Lpar, Sensitivity, ParameterContainer, Holdability, ForValue, Rpar.
        /// Only ForValue is required; the other five properties are optional.
        /// </summary>
        public class Db2CursorValueConstructorMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// An optional matcher is used only when `Specified` is true, in which case `Matcher`
            /// holds the inner matcher; the same applies to the other OptionMatcher fields.
            /// </summary>
            private OptionMatcher LparPropMatcher;
            private OptionMatcher SensitivityPropMatcher;
            private OptionMatcher ParameterContainerPropMatcher;
            private OptionMatcher HoldabilityPropMatcher;
            /// <summary>
            /// ForValue is not optional, so it is called directly with no presence check.
            /// </summary>
            private IMatcher ForValuePropMatcher;
            private OptionMatcher RparPropMatcher;
            /// <summary>
            /// Stores the six sub-matchers as given. No argument is checked for null here, so a
            /// null one fails only when `Match`, `MultiMatchCompound` or `GenerateMatchinePattern`
            /// uses it.
            /// </summary>
            public Db2CursorValueConstructorMatcher(OptionMatcher LparPropMatcher, OptionMatcher SensitivityPropMatcher, OptionMatcher ParameterContainerPropMatcher, OptionMatcher HoldabilityPropMatcher, IMatcher ForValuePropMatcher, OptionMatcher RparPropMatcher)
            {
                this.LparPropMatcher = LparPropMatcher;
                this.SensitivityPropMatcher = SensitivityPropMatcher;
                this.ParameterContainerPropMatcher = ParameterContainerPropMatcher;
                this.HoldabilityPropMatcher = HoldabilityPropMatcher;
                this.ForValuePropMatcher = ForValuePropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }

            /// <summary>
            /// Gives one result for the node. It starts from success and combines in each
            /// property's result in order. At the first failing property it returns that property's
            /// own failing result instead of the combined one.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // Any node of another type fails at once, and no sub-matcher runs.
                if (compound is Db2CursorValueConstructor)
                {
                    IMatchResult subRes;
                    Db2CursorValueConstructor c = (Db2CursorValueConstructor)compound;
                    // This success is the neutral starting value that each property's result is
                    // combined into.
                    result = new MatchResult(true);
                    // Lpar is a token, so it goes through MatchAtom; Sensitivity,
                    // ParameterContainer and Holdability are nodes, so they go through
                    // MatchCompound.
                    if (c.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        subRes = LparPropMatcher.Matcher.MatchAtom(c.Lpar.Value);
                    }
                    else
                    {
                        // Truth table for an optional property. Present and specified means the
                        // inner matcher decides. Absent and unspecified means success. Present but
                        // unspecified, or absent but specified, means Fail. So a pattern with no
                        // Lpar matcher rejects any node that has an Lpar.
                        if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                        {
                            subRes = new MatchResult(true);
                        }
                        else
                        {
                            subRes = MatchResult.Fail;
                        }
                    }
                    // Returning here skips the remaining properties, so a later sub-matcher never
                    // runs once an earlier one has failed.
                    if (!subRes.Success) return subRes;
                    // Each successful sub-result is folded into the running result, so whatever
                    // the sub-matchers contribute adds up across properties in this order.
                    result = result.Combine(subRes);
                    if (c.Sensitivity.HasValue && SensitivityPropMatcher.Specified)
                    {
                        subRes = SensitivityPropMatcher.Matcher.MatchCompound(c.Sensitivity.Value);
                    }
                    else
                    {
                        if (!c.Sensitivity.HasValue && !SensitivityPropMatcher.Specified)
                        {
                            subRes = new MatchResult(true);
                        }
                        else
                        {
                            subRes = MatchResult.Fail;
                        }
                    }
                    if (!subRes.Success) return subRes;
                    result = result.Combine(subRes);
                    if (c.ParameterContainer.HasValue && ParameterContainerPropMatcher.Specified)
                    {
                        subRes = ParameterContainerPropMatcher.Matcher.MatchCompound(c.ParameterContainer.Value);
                    }
                    else
                    {
                        if (!c.ParameterContainer.HasValue && !ParameterContainerPropMatcher.Specified)
                        {
                            subRes = new MatchResult(true);
                        }
                        else
                        {
                            subRes = MatchResult.Fail;
                        }
                    }
                    if (!subRes.Success) return subRes;
                    result = result.Combine(subRes);
                    if (c.Holdability.HasValue && HoldabilityPropMatcher.Specified)
                    {
                        subRes = HoldabilityPropMatcher.Matcher.MatchCompound(c.Holdability.Value);
                    }
                    else
                    {
                        if (!c.Holdability.HasValue && !HoldabilityPropMatcher.Specified)
                        {
                            subRes = new MatchResult(true);
                        }
                        else
                        {
                            subRes = MatchResult.Fail;
                        }
                    }
                    if (!subRes.Success) return subRes;
                    result = result.Combine(subRes);
                    // ForValue has no presence check, and an absent ForValue is not handled here:
                    // it goes to the sub-matcher as is.
                    subRes = ForValuePropMatcher.MatchCompound(c.ForValue);
                    if (!subRes.Success) return subRes;
                    result = result.Combine(subRes);
                    // Rpar is checked last, mirroring the Lpar check at the start, and is also a
                    // token, so MatchAtom is used.
                    if (c.Rpar.HasValue && RparPropMatcher.Specified)
                    {
                        subRes = RparPropMatcher.Matcher.MatchAtom(c.Rpar.Value);
                    }
                    else
                    {
                        if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                        {
                            subRes = new MatchResult(true);
                        }
                        else
                        {
                            subRes = MatchResult.Fail;
                        }
                    }
                    if (!subRes.Success) return subRes;
                    result = result.Combine(subRes);
                }
                else
                {
                    // A node of the wrong type fails with the shared Fail value, not with a
                    // sub-matcher's result.
                    result = MatchResult.Fail;
                }
                return result;
            }


            /// <summary>
            /// Yields every result that can be reached from `currBs` by running the property
            /// sub-matchers one after another. Each nested loop feeds each alternative from the
            /// previous property into the next property's matcher. Results are produced lazily, in
            /// depth-first order over the alternatives, and nothing is yielded for a node of
            /// another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // `b` holds the result carried into the current property. Each loop overwrites it
                // with its own loop variable before building the next sequence, so every inner
                // call gets the alternative currently being tried.
                IMatchResult b = currBs;
                if (compound is Db2CursorValueConstructor)
                {
                    Db2CursorValueConstructor c = (Db2CursorValueConstructor)compound;
                    IEnumerable<IMatchResult> resLpar;
                    // The optional-property rule from `Match` applies, but each sub-matcher
                    // returns a sequence of alternatives instead of one result.
                    if (c.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        resLpar = LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, b, ctxt);
                    }
                    else
                    {
                        if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                        {
                            // When both the value and the matcher are absent, the incoming result
                            // is passed on as the only alternative, so the property adds nothing.
                            resLpar = MatchResult.SingleElementSequence(b);
                        }
                        else
                        {
                            // On a presence mismatch the method ends and yields nothing. The check
                            // depends only on the node and the matcher, not on `b`, so no other
                            // alternative could pass it.
                            yield break;
                        }
                    }
                    // Example: if the Lpar matcher yields two alternatives and every later
                    // property yields one, the method yields two results, one grown from each Lpar
                    // alternative.
                    foreach (var partialResLpar in resLpar)
                    {
                        IEnumerable<IMatchResult> resSensitivity;
                        // Each Lpar alternative becomes the starting result for Sensitivity.
                        b = partialResLpar;
                        if (c.Sensitivity.HasValue && SensitivityPropMatcher.Specified)
                        {
                            resSensitivity = SensitivityPropMatcher.Matcher.MultiMatchCompound(c.Sensitivity.Value, b, ctxt);
                        }
                        else
                        {
                            if (!c.Sensitivity.HasValue && !SensitivityPropMatcher.Specified)
                            {
                                resSensitivity = MatchResult.SingleElementSequence(b);
                            }
                            else
                            {
                                // This leaves the Lpar loop. Nothing follows that loop, so
                                // enumeration ends with nothing more yielded, the same outcome as
                                // the `yield break` used for the other properties.
                                break;
                            }
                        }
                        foreach (var partialResSensitivity in resSensitivity)
                        {
                            IEnumerable<IMatchResult> resParameterContainer;
                            b = partialResSensitivity;
                            if (c.ParameterContainer.HasValue && ParameterContainerPropMatcher.Specified)
                            {
                                resParameterContainer = ParameterContainerPropMatcher.Matcher.MultiMatchCompound(c.ParameterContainer.Value, b, ctxt);
                            }
                            else
                            {
                                if (!c.ParameterContainer.HasValue && !ParameterContainerPropMatcher.Specified)
                                {
                                    resParameterContainer = MatchResult.SingleElementSequence(b);
                                }
                                else
                                {
                                    // As with Sensitivity, a presence mismatch here ends the whole
                                    // enumeration, not just this branch.
                                    yield break;
                                }
                            }
                            foreach (var partialResParameterContainer in resParameterContainer)
                            {
                                IEnumerable<IMatchResult> resHoldability;
                                b = partialResParameterContainer;
                                if (c.Holdability.HasValue && HoldabilityPropMatcher.Specified)
                                {
                                    resHoldability = HoldabilityPropMatcher.Matcher.MultiMatchCompound(c.Holdability.Value, b, ctxt);
                                }
                                else
                                {
                                    if (!c.Holdability.HasValue && !HoldabilityPropMatcher.Specified)
                                    {
                                        resHoldability = MatchResult.SingleElementSequence(b);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                }
                                foreach (var partialResHoldability in resHoldability)
                                {
                                    IEnumerable<IMatchResult> resRpar;
                                    b = partialResHoldability;
                                    // ForValue always runs its sub-matcher, once for each
                                    // alternative left after Holdability.
                                    foreach (var partialResForValue in ForValuePropMatcher.MultiMatchCompound(c.ForValue, b, ctxt))
                                    {
                                        b = partialResForValue;
                                        if (c.Rpar.HasValue && RparPropMatcher.Specified)
                                        {
                                            resRpar = RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, b, ctxt);
                                        }
                                        else
                                        {
                                            if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                                            {
                                                resRpar = MatchResult.SingleElementSequence(b);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                        }
                                        // Only results that have passed all six properties reach
                                        // this loop, and each one is yielded as soon as it is
                                        // produced.
                                        foreach (var partialResRpar in resRpar)
                                        {
                                            b = partialResRpar;
                                            yield return b;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
            /// <summary>
            /// Writes this constructor's pattern as the node-type header followed by one
            /// "(@`_.Name` :&lt;sub-pattern&gt;)" clause per property, joined with "&amp;", in the
            /// same order `Match` checks them. The optional matchers write their own text even when
            /// unspecified.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2CursorValueConstructor _");
                // Opens the property list. Together with the "(" just before the header, it is
                // closed by the two ")" at the end, which keeps the brackets balanced.
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                this.LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins the clauses, so the pattern requires every property clause to hold at
                // once.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Sensitivity` :");
                this.SensitivityPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ParameterContainer` :");
                this.ParameterContainerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Holdability` :");
                this.HoldabilityPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ForValue` :");
                this.ForValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                this.RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the property list and then the outer group, in the reverse order they
                // were opened.
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a return-codes declaration. CodeKeyword and DataTypeKeyword are required tokens;
        /// Size, Default and Constant are optional. They are checked in that order.
        /// </summary>
        public class Db2ReturnCodesDeclarationMatcher : BaseTypeMatcher
        {
            private IMatcher CodeKeywordPropMatcher;
            private IMatcher DataTypeKeywordPropMatcher;
            /// <summary>
            /// Size and Constant are nodes, matched with MatchCompound; Default is a token, matched
            /// with MatchAtom.
            /// </summary>
            private OptionMatcher SizePropMatcher;
            private OptionMatcher DefaultPropMatcher;
            private OptionMatcher ConstantPropMatcher;
            public Db2ReturnCodesDeclarationMatcher(IMatcher CodeKeywordPropMatcher, IMatcher DataTypeKeywordPropMatcher, OptionMatcher SizePropMatcher, OptionMatcher DefaultPropMatcher, OptionMatcher ConstantPropMatcher)
            {
                this.CodeKeywordPropMatcher = CodeKeywordPropMatcher;
                this.DataTypeKeywordPropMatcher = DataTypeKeywordPropMatcher;
                this.SizePropMatcher = SizePropMatcher;
                this.DefaultPropMatcher = DefaultPropMatcher;
                this.ConstantPropMatcher = ConstantPropMatcher;
            }

            /// <summary>
            /// Same scheme as the cursor constructor: check the node type, start from success,
            /// combine each property's result in order, and return the first failing sub-result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is Db2ReturnCodesDeclaration)
                {
                    IMatchResult subRes;
                    Db2ReturnCodesDeclaration c = (Db2ReturnCodesDeclaration)compound;
                    result = new MatchResult(true);
                    // The two keyword tokens are required, so they are matched directly with no
                    // presence check.
                    subRes = CodeKeywordPropMatcher.MatchAtom(c.CodeKeyword);
                    if (!subRes.Success) return subRes;
                    result = result.Combine(subRes);
                    subRes = DataTypeKeywordPropMatcher.MatchAtom(c.DataTypeKeyword);
                    if (!subRes.Success) return subRes;
                    result = result.Combine(subRes);
                    // Size uses the optional-property rule. For example, a declaration with a Size
                    // checked against a pattern with no Size matcher gives Fail.
                    if (c.Size.HasValue && SizePropMatcher.Specified)
                    {
                        subRes = SizePropMatcher.Matcher.MatchCompound(c.Size.Value);
                    }
                    else
                    {
                        if (!c.Size.HasValue && !SizePropMatcher.Specified)
                        {
                            subRes = new MatchResult(true);
                        }
                        else
                        {
                            subRes = MatchResult.Fail;
                        }
                    }
                    if (!subRes.Success) return subRes;
                    result = result.Combine(subRes);
                    // Default is read as a token through MatchAtom, unlike the optional Size and
                    // Constant nodes.
                    if (c.Default.HasValue && DefaultPropMatcher.Specified)
                    {
                        subRes = DefaultPropMatcher.Matcher.MatchAtom(c.Default.Value);
                    }
                    else
                    {
                        if (!c.Default.HasValue && !DefaultPropMatcher.Specified)
                        {
                            subRes = new MatchResult(true);
                        }
                        else
                        {
                            subRes = MatchResult.Fail;
                        }
                    }
                    if (!subRes.Success) return subRes;
                    result = result.Combine(subRes);
                    if (c.Constant.HasValue && ConstantPropMatcher.Specified)
                    {
                        subRes = ConstantPropMatcher.Matcher.MatchCompound(c.Constant.Value);
                    }
                    else
                    {
                        if (!c.Constant.HasValue && !ConstantPropMatcher.Specified)
                        {
                            subRes = new MatchResult(true);
                        }
                        else
                        {
                            subRes = MatchResult.Fail;
                        }
                    }
                    if (!subRes.Success) return subRes;
                    result = result.Combine(subRes);
                }
                else
                {
                    // A node of another type fails here without running any sub-matcher.
                    result = MatchResult.Fail;
                }
                return result;
            }


            /// <summary>
            /// Threads `currBs` through CodeKeyword, DataTypeKeyword, Size, Default and Constant
            /// with nested loops, and yields each result that gets past Constant. A presence
            /// mismatch on an optional property ends the enumeration.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult b = currBs;
                if (compound is Db2ReturnCodesDeclaration)
                {
                    Db2ReturnCodesDeclaration c = (Db2ReturnCodesDeclaration)compound;
                    // The keyword matchers can yield several alternatives, and each one is carried
                    // separately through all the later properties.
                    foreach (var partialResCodeKeyword in CodeKeywordPropMatcher.MultiMatchAtom(c.CodeKeyword, b, ctxt))
                    {
                        IEnumerable<IMatchResult> resSize;
                        b = partialResCodeKeyword;
                        foreach (var partialResDataTypeKeyword in DataTypeKeywordPropMatcher.MultiMatchAtom(c.DataTypeKeyword, b, ctxt))
                        {
                            b = partialResDataTypeKeyword;
                            // `b` was just set from the current DataTypeKeyword alternative, so
                            // the Size sequence grows from that one alternative.
                            if (c.Size.HasValue && SizePropMatcher.Specified)
                            {
                                resSize = SizePropMatcher.Matcher.MultiMatchCompound(c.Size.Value, b, ctxt);
                            }
                            else
                            {
                                if (!c.Size.HasValue && !SizePropMatcher.Specified)
                                {
                                    resSize = MatchResult.SingleElementSequence(b);
                                }
                                else
                                {
                                    // The mismatch depends only on the node and the Size matcher,
                                    // so ending here gives up no alternative that could have
                                    // matched.
                                    yield break;
                                }
                            }
                            foreach (var partialResSize in resSize)
                            {
                                IEnumerable<IMatchResult> resDefault;
                                b = partialResSize;
                                if (c.Default.HasValue && DefaultPropMatcher.Specified)
                                {
                                    resDefault = DefaultPropMatcher.Matcher.MultiMatchAtom(c.Default.Value, b, ctxt);
                                }
                                else
                                {
                                    if (!c.Default.HasValue && !DefaultPropMatcher.Specified)
                                    {
                                        resDefault = MatchResult.SingleElementSequence(b);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                }
                                foreach (var partialResDefault in resDefault)
                                {
                                    IEnumerable<IMatchResult> resConstant;
                                    b = partialResDefault;
                                    if (c.Constant.HasValue && ConstantPropMatcher.Specified)
                                    {
                                        resConstant = ConstantPropMatcher.Matcher.MultiMatchCompound(c.Constant.Value, b, ctxt);
                                    }
                                    else
                                    {
                                        if (!c.Constant.HasValue && !ConstantPropMatcher.Specified)
                                        {
                                            resConstant = MatchResult.SingleElementSequence(b);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                    }
                                    foreach (var partialResConstant in resConstant)
                                    {
                                        b = partialResConstant;
                                        // Yields each complete result as soon as it is produced;
                                        // the caller decides how many alternatives to pull.
                                        yield return b;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the pattern with the five property clauses joined by "&amp;", in the same
            /// order as `Match`, wrapped in the node-type header and its closing brackets.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2ReturnCodesDeclaration _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CodeKeyword` :");
                this.CodeKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataTypeKeyword` :");
                this.DataTypeKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Size` :");
                this.SizePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Default` :");
                this.DefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Constant` :");
                this.ConstantPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a result-set variable declaration by node type alone. It has no sub-matchers,
        /// and its constructor takes nothing.
        /// </summary>
        public class Db2VariableDeclarationResultSetMatcher : BaseTypeMatcher
        {
            public Db2VariableDeclarationResultSetMatcher()
            {
            }

            /// <summary>
            /// Any node of this type succeeds with a fresh success result; any other type gets
            /// Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is Db2VariableDeclarationResultSet)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }


            /// <summary>
            /// Yields the incoming result unchanged, exactly once, for a node of this type, and
            /// nothing otherwise, so it adds nothing to results built by an enclosing matcher.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult b = currBs;
                if (compound is Db2VariableDeclarationResultSet)
                {
                    yield return b;
                }
                else
                {
                    yield break;
                }
            }
            /// <summary>
            /// The pattern has no property list, only the header in brackets:
            /// "(Db2VariableDeclarationResultSet _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2VariableDeclarationResultSet _");
                builder.Append(")");
            }
        }
    }
}
