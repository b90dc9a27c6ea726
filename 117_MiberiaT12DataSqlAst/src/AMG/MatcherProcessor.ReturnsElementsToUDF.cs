/*
 * Tests syntax-tree nodes of the types TdReturnsElements, TdReturnsNameOrList, TdSplitToTable,
 * TdSysfnlib, TdSysFnLibDot, TdSysLibDot, TdTableFunction, TdTryCast and TdUDF against patterns
 * assembled from per-property sub-matchers. Each matcher first checks the node's type, then checks
 * its properties in a fixed order. Match returns one combined result and stops at the first
 * property that fails. MultiMatchCompound threads a binding state through nested, lazy
 * enumerations of the sub-matchers' results and yields every surviving combination.
 * GenerateMatchinePattern writes a text form of the same pattern, with each sub-matcher appending
 * its own part, and the optional-presence and two-way Kind rules repeat across the classes.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.Tools.Matching;


namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdReturnsElementsMatcher: BaseTypeMatcher
        {
                /// <summary>
                /// Checks one node and returns a single result. It fails unless the node is a
                /// TdReturnsElements, then matches ReturnsKeyword, DataType and the optional
                /// DataTypeAttribute in that order, stopping at the first property that fails.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is TdReturnsElements @tdReturnsElements)
                    {
                        // Starts as an empty success so each passing property's result can be
                        // folded in with Combine.
                        IMatchResult ret = new MatchResult(true);
                        IMatchResult retSub;
                        // ReturnsKeyword and DataType are required, so the node's values go
                        // straight to their sub-matchers with no presence check.
                        retSub = this.ReturnsKeywordPropMatcher.MatchCompound(@tdReturnsElements.ReturnsKeyword);
                        if (!retSub.Success)
                        {
                            // The failing sub-result is returned as it is; the results combined so
                            // far are dropped.
                            return retSub;
                        }
                        ret = ret.Combine(retSub);
                        retSub = this.DataTypePropMatcher.MatchCompound(@tdReturnsElements.DataType);
                        if (!retSub.Success)
                        {
                            return retSub;
                        }
                        ret = ret.Combine(retSub);
                        // Optional-property rule: a present value is matched only when the pattern
                        // specifies a sub-matcher, and an absent value passes only when the
                        // pattern specifies none; either mismatch fails. For example, a node with
                        // no attribute checked against a pattern that specifies one lands in the
                        // final branch.
                        if (@tdReturnsElements.DataTypeAttribute.HasValue && this.DataTypeAttributePropMatcher.Specified)
                        {
                            // The optional value is unwrapped only here, once HasValue is known to
                            // be true.
                            retSub = this.DataTypeAttributePropMatcher.Matcher.MatchCompound(@tdReturnsElements.DataTypeAttribute.Value);
                        }
                        else if (!@tdReturnsElements.DataTypeAttribute.HasValue && !this.DataTypeAttributePropMatcher.Specified)
                        {
                            // Both sides are absent, which counts as a neutral success so the
                            // shared failure check and Combine below need no special case.
                            retSub = new MatchResult(true);
                        }
                        else
                        {
                            retSub = MatchResult.Fail;
                        }
                        if (!retSub.Success)
                        {
                            return retSub;
                        }
                        ret = ret.Combine(retSub);
                        return ret;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }

                /// <summary>
                /// Enumerates every way the node can match, starting from the binding state currBs.
                /// Each property's matcher runs once for each result of the previous one, so the
                /// yields are the cross product of all alternatives, produced lazily. A node of
                /// another type yields nothing.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    // One local carries the current state down the nesting. Each loop reassigns it
                    // from its own item before the next call, so an inner call always starts from
                    // the enclosing level's result, not from whatever the previous inner pass
                    // left.
                    IMatchResult __currBS = currBs;
                    if (compound is TdReturnsElements @tdReturnsElements)
                    {
                        foreach (IMatchResult __cr in this.ReturnsKeywordPropMatcher.MultiMatchCompound(@tdReturnsElements.ReturnsKeyword, __currBS, ctxt))
                        {
                            __currBS = __cr;
                            foreach (IMatchResult __cr0 in this.DataTypePropMatcher.MultiMatchCompound(@tdReturnsElements.DataType, __currBS, ctxt))
                            {
                                __currBS = __cr0;
                                IEnumerable<IMatchResult> retSub;
                                // Same presence rule as in Match, applied to each combination.
                                if (@tdReturnsElements.DataTypeAttribute.HasValue && this.DataTypeAttributePropMatcher.Specified)
                                {
                                    retSub = this.DataTypeAttributePropMatcher.Matcher.MultiMatchCompound(@tdReturnsElements.DataTypeAttribute.Value, __currBS, ctxt);
                                }
                                else if (!@tdReturnsElements.DataTypeAttribute.HasValue && !this.DataTypeAttributePropMatcher.Specified)
                                {
                                    // Passes the state through unchanged as a single result, so
                                    // the loop below runs exactly once and yields it.
                                    retSub = MatchResult.SingleElementSequence(__currBS);
                                }
                                else
                                {
                                    // The presence mismatch depends only on the node and the
                                    // pattern, never on the state. Since every yield lies past
                                    // this check, ending the whole enumeration here loses no
                                    // result.
                                    yield break;
                                }
                                foreach (IMatchResult __cr1 in retSub)
                                {
                                    __currBS = __cr1;
                                    // Each state yielded here has passed all three properties.
                                    yield return __currBS;
                                }
                            }
                        }
                    }
                }

                /// <summary>
                /// Writes a text form of the pattern shaped as "(TdReturnsElements _:
                /// ((@`_.ReturnsKeyword` :K)&amp;(@`_.DataType` :D)&amp;(@`_.DataTypeAttribute`
                /// :A)))". K, D and A are whatever the sub-matchers append, so nested patterns
                /// recurse into the same builder.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("TdReturnsElements _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.ReturnsKeyword` :");
                    this.ReturnsKeywordPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    // Property sections are joined with "&" in the same order that Match checks
                    // them.
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.DataType` :");
                    this.DataTypePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.DataTypeAttribute` :");
                    this.DataTypeAttributePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        /// <summary>
        /// Matches a TdReturnsNameOrList by its single two-way ReturnsValue property.
        /// </summary>
        public class TdReturnsNameOrListMatcher: BaseTypeMatcher
        {
                /// <summary>
                /// Choice sub-matcher: its Kind says which of the node's two alternatives the
                /// pattern expects, and its Matcher is applied to that alternative.
                /// </summary>
                private ChoiceMatcher ReturnsValuePropMatcher;

                public TdReturnsNameOrListMatcher(ChoiceMatcher ReturnsValuePropMatcher)
                {
                    this.ReturnsValuePropMatcher = ReturnsValuePropMatcher;
                }

                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is TdReturnsNameOrList @tdReturnsNameOrList)
                    {
                        IMatchResult ret = new MatchResult(true);
                        IMatchResult retSub;
                        // Choice rule: the node's Kind must equal the pattern's Kind; then Kind 1
                        // reads Value1 and Kind 2 reads Value2. A node with Kind 2 against a
                        // pattern with Kind 1 fails here without calling the sub-matcher. Any Kind
                        // other than 1 or 2 fails even when both sides agree.
                        if (@tdReturnsNameOrList.ReturnsValue.Kind == this.ReturnsValuePropMatcher.Kind)
                        {
                            if (@tdReturnsNameOrList.ReturnsValue.Kind == 1)
                            {
                                retSub = this.ReturnsValuePropMatcher.Matcher.MatchCompound(@tdReturnsNameOrList.ReturnsValue.Value1);
                            }
                            else if (@tdReturnsNameOrList.ReturnsValue.Kind == 2)
                            {
                                retSub = this.ReturnsValuePropMatcher.Matcher.MatchCompound(@tdReturnsNameOrList.ReturnsValue.Value2);
                            }
                            else
                            {
                                retSub = MatchResult.Fail;
                            }
                        }
                        else
                        {
                            retSub = MatchResult.Fail;
                        }
                        // A single property means the final result is either this failure or the
                        // empty success combined with it.
                        if (!retSub.Success)
                        {
                            return retSub;
                        }
                        ret = ret.Combine(retSub);
                        return ret;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }

                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult __currBS = currBs;
                    // The Kind equality is folded into the type test, so a mismatched Kind yields
                    // nothing.
                    if (compound is TdReturnsNameOrList @tdReturnsNameOrList && @tdReturnsNameOrList.ReturnsValue.Kind == this.ReturnsValuePropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> retSub;
                        if (@tdReturnsNameOrList.ReturnsValue.Kind == 1)
                        {
                            retSub = this.ReturnsValuePropMatcher.Matcher.MultiMatchCompound(@tdReturnsNameOrList.ReturnsValue.Value1, __currBS, ctxt);
                        }
                        else
                        {
                            // A Kind other than 1 or 2 ends the enumeration with no results, in
                            // line with the failure in Match.
                            if (@tdReturnsNameOrList.ReturnsValue.Kind != 2)
                            {
                                yield break;
                            }
                            retSub = this.ReturnsValuePropMatcher.Matcher.MultiMatchCompound(@tdReturnsNameOrList.ReturnsValue.Value2, __currBS, ctxt);
                        }
                        foreach (IMatchResult __cr in retSub)
                        {
                            __currBS = __cr;
                            yield return __currBS;
                        }
                    }
                }

                /// <summary>
                /// Produces "(TdReturnsNameOrList _: ((@`_.ReturnsValue` :R)))", with R appended by
                /// the choice sub-matcher.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("TdReturnsNameOrList _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.ReturnsValue` :");
                    this.ReturnsValuePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        /// <summary>
        /// Matches a TdSplitToTable through its optional Sysfnlib, its required Values and its
        /// ReturnsElements list, checked in that order.
        /// </summary>
        public class TdSplitToTableMatcher: BaseTypeMatcher
        {
                private OptionMatcher SysfnlibPropMatcher;
                private IMatcher ValuesPropMatcher;
                /// <summary>
                /// List matcher applied to the node's whole ReturnsElements collection, with 0 as
                /// its first argument in both Match and MultiMatch.
                /// </summary>
                private ISeqMatcher<TdReturnsElements> ReturnsElementsPropMatcher;

                public TdSplitToTableMatcher(OptionMatcher SysfnlibPropMatcher, IMatcher ValuesPropMatcher, ISeqMatcher<TdReturnsElements> ReturnsElementsPropMatcher)
                {
                    this.SysfnlibPropMatcher = SysfnlibPropMatcher;
                    this.ValuesPropMatcher = ValuesPropMatcher;
                    this.ReturnsElementsPropMatcher = ReturnsElementsPropMatcher;
                }

                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is TdSplitToTable @tdSplitToTable)
                    {
                        IMatchResult ret = new MatchResult(true);
                        IMatchResult retSub;
                        // Same optional-property rule as for DataTypeAttribute: presence on the
                        // node and Specified on the pattern must agree.
                        if (@tdSplitToTable.Sysfnlib.HasValue && this.SysfnlibPropMatcher.Specified)
                        {
                            retSub = this.SysfnlibPropMatcher.Matcher.MatchCompound(@tdSplitToTable.Sysfnlib.Value);
                        }
                        else if (!@tdSplitToTable.Sysfnlib.HasValue && !this.SysfnlibPropMatcher.Specified)
                        {
                            retSub = new MatchResult(true);
                        }
                        else
                        {
                            retSub = MatchResult.Fail;
                        }
                        if (!retSub.Success)
                        {
                            return retSub;
                        }
                        ret = ret.Combine(retSub);
                        retSub = this.ValuesPropMatcher.MatchCompound(@tdSplitToTable.Values);
                        if (!retSub.Success)
                        {
                            return retSub;
                        }
                        ret = ret.Combine(retSub);
                        // The list goes to the sequence matcher whole, with 0 as the position
                        // argument, and its result is combined like any other property.
                        retSub = this.ReturnsElementsPropMatcher.Match(0, @tdSplitToTable.ReturnsElements);
                        if (!retSub.Success)
                        {
                            return retSub;
                        }
                        ret = ret.Combine(retSub);
                        return ret;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }

                /// <summary>
                /// Same lazy cross-product enumeration as above, with the Sysfnlib alternatives
                /// outermost, then Values, then the list matcher's alternatives innermost.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult __currBS = currBs;
                    if (compound is TdSplitToTable @tdSplitToTable)
                    {
                        IEnumerable<IMatchResult> __rs;
                        if (@tdSplitToTable.Sysfnlib.HasValue && this.SysfnlibPropMatcher.Specified)
                        {
                            __rs = this.SysfnlibPropMatcher.Matcher.MultiMatchCompound(@tdSplitToTable.Sysfnlib.Value, __currBS, ctxt);
                        }
                        else
                        {
                            // Reached when the value is not both present and specified. It fails
                            // if either side has one, which leaves only the both-absent case to
                            // pass the state through.
                            if (@tdSplitToTable.Sysfnlib.HasValue || this.SysfnlibPropMatcher.Specified)
                            {
                                yield break;
                            }
                            __rs = MatchResult.SingleElementSequence(__currBS);
                        }
                        foreach (IMatchResult __cr in __rs)
                        {
                            __currBS = __cr;
                            foreach (IMatchResult __cr0 in this.ValuesPropMatcher.MultiMatchCompound(@tdSplitToTable.Values, __currBS, ctxt))
                            {
                                __currBS = __cr0;
                                // The list matcher continues from the state produced by the
                                // Sysfnlib and Values levels for this combination.
                                foreach (IMatchResult __cr1 in this.ReturnsElementsPropMatcher.MultiMatch(0, @tdSplitToTable.ReturnsElements, __currBS, ctxt))
                                {
                                    __currBS = __cr1;
                                    yield return __currBS;
                                }
                            }
                        }
                    }
                }

                /// <summary>
                /// Writes "(TdSplitToTable _: ((@`_.Sysfnlib` :S)&amp;(@`_.Values`
                /// :V)&amp;(@`_.ReturnsElements` :E)))", with each placeholder filled by its
                /// sub-matcher.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("TdSplitToTable _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Sysfnlib` :");
                    this.SysfnlibPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Values` :");
                    this.ValuesPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.ReturnsElements` :");
                    this.ReturnsElementsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        /// <summary>
        /// Matcher for a TdSysfnlib node, which has no properties to check, so matching is only a
        /// type test.
        /// </summary>
        public class TdSysfnlibMatcher: BaseTypeMatcher
        {

                public TdSysfnlibMatcher()
                {
                }

                /// <summary>
                /// Succeeds for any TdSysfnlib and fails for every other node, including null,
                /// because the is pattern fails on null.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is TdSysfnlib @tdSysfnlib)
                    {
                        IMatchResult ret = new MatchResult(true);
                        return ret;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }

                /// <summary>
                /// Yields the incoming state once, untouched, for a TdSysfnlib and nothing
                /// otherwise. As a sub-matcher, this lets the enclosing enumeration continue with
                /// the state it already had.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult __currBS = currBs;
                    if (compound is TdSysfnlib @tdSysfnlib)
                    {
                        yield return __currBS;
                    }
                    else
                    {
                        yield break;
                    }
                }

                /// <summary>
                /// The pattern text is just "(TdSysfnlib _)", with no property section.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("TdSysfnlib _");
                    builder.Append(")");
                }
            }
        /// <summary>
        /// Same type-test-only scheme as TdSysfnlibMatcher, for TdSysFnLibDot nodes.
        /// </summary>
        public class TdSysFnLibDotMatcher: BaseTypeMatcher
        {

                public TdSysFnLibDotMatcher()
                {
                }

                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is TdSysFnLibDot @tdSysFnLibDot)
                    {
                        IMatchResult ret = new MatchResult(true);
                        return ret;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }

                /// <summary>
                /// Gives one unchanged result for a TdSysFnLibDot and none for anything else.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult __currBS = currBs;
                    if (compound is TdSysFnLibDot @tdSysFnLibDot)
                    {
                        yield return __currBS;
                    }
                    else
                    {
                        yield break;
                    }
                }

                /// <summary>
                /// Emits "(TdSysFnLibDot _)".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("TdSysFnLibDot _");
                    builder.Append(")");
                }
            }
        /// <summary>
        /// Type-test-only matcher for TdSysLibDot nodes, with the same shape as the two above.
        /// </summary>
        public class TdSysLibDotMatcher: BaseTypeMatcher
        {

                public TdSysLibDotMatcher()
                {
                }

                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is TdSysLibDot @tdSysLibDot)
                    {
                        IMatchResult ret = new MatchResult(true);
                        return ret;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }

                /// <summary>
                /// Gives one unchanged result for a TdSysLibDot and none otherwise.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult __currBS = currBs;
                    if (compound is TdSysLibDot @tdSysLibDot)
                    {
                        yield return __currBS;
                    }
                    else
                    {
                        yield break;
                    }
                }

                /// <summary>
                /// Emits "(TdSysLibDot _)".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("TdSysLibDot _");
                    builder.Append(")");
                }
            }
        /// <summary>
        /// Matches a TdTableFunction by its Function, its Options list, its optional AsClause and
        /// its optional ColumnNamesSequence, in that order.
        /// </summary>
        public class TdTableFunctionMatcher: BaseTypeMatcher
        {
                private IMatcher FunctionPropMatcher;
                private ISeqMatcher<ITdTableFunctionOption> OptionsPropMatcher;
                private OptionMatcher AsClausePropMatcher;
                private OptionMatcher ColumnNamesSequencePropMatcher;

                public TdTableFunctionMatcher(IMatcher FunctionPropMatcher, ISeqMatcher<ITdTableFunctionOption> OptionsPropMatcher, OptionMatcher AsClausePropMatcher, OptionMatcher ColumnNamesSequencePropMatcher)
                {
                    this.FunctionPropMatcher = FunctionPropMatcher;
                    this.OptionsPropMatcher = OptionsPropMatcher;
                    this.AsClausePropMatcher = AsClausePropMatcher;
                    this.ColumnNamesSequencePropMatcher = ColumnNamesSequencePropMatcher;
                }

                /// <summary>
                /// Short-circuits at the first failing property, so the optional clauses are not
                /// examined when Function or Options already fail.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is TdTableFunction @tdTableFunction)
                    {
                        IMatchResult ret = new MatchResult(true);
                        IMatchResult retSub;
                        retSub = this.FunctionPropMatcher.MatchCompound(@tdTableFunction.Function);
                        if (!retSub.Success)
                        {
                            return retSub;
                        }
                        ret = ret.Combine(retSub);
                        // Options go to the sequence matcher as a whole list, with 0 as the
                        // position argument.
                        retSub = this.OptionsPropMatcher.Match(0, @tdTableFunction.Options);
                        if (!retSub.Success)
                        {
                            return retSub;
                        }
                        ret = ret.Combine(retSub);
                        // AsClause and ColumnNamesSequence each follow the optional-property rule
                        // on their own. For example, a node with an AsClause but no column names
                        // passes only against a pattern that specifies an AsClause matcher and
                        // leaves ColumnNamesSequence unspecified.
                        if (@tdTableFunction.AsClause.HasValue && this.AsClausePropMatcher.Specified)
                        {
                            retSub = this.AsClausePropMatcher.Matcher.MatchCompound(@tdTableFunction.AsClause.Value);
                        }
                        else if (!@tdTableFunction.AsClause.HasValue && !this.AsClausePropMatcher.Specified)
                        {
                            retSub = new MatchResult(true);
                        }
                        else
                        {
                            retSub = MatchResult.Fail;
                        }
                        if (!retSub.Success)
                        {
                            return retSub;
                        }
                        ret = ret.Combine(retSub);
                        if (@tdTableFunction.ColumnNamesSequence.HasValue && this.ColumnNamesSequencePropMatcher.Specified)
                        {
                            retSub = this.ColumnNamesSequencePropMatcher.Matcher.MatchCompound(@tdTableFunction.ColumnNamesSequence.Value);
                        }
                        else if (!@tdTableFunction.ColumnNamesSequence.HasValue && !this.ColumnNamesSequencePropMatcher.Specified)
                        {
                            retSub = new MatchResult(true);
                        }
                        else
                        {
                            retSub = MatchResult.Fail;
                        }
                        if (!retSub.Success)
                        {
                            return retSub;
                        }
                        ret = ret.Combine(retSub);
                        return ret;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }

                /// <summary>
                /// Runs four nested levels: each Function result feeds the Options matcher, each of
                /// those feeds AsClause, and each of those feeds ColumnNamesSequence. Only states
                /// that survive all four levels are yielded.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult __currBS = currBs;
                    if (compound is TdTableFunction @tdTableFunction)
                    {
                        foreach (IMatchResult __cr in this.FunctionPropMatcher.MultiMatchCompound(@tdTableFunction.Function, __currBS, ctxt))
                        {
                            __currBS = __cr;
                            foreach (IMatchResult __cr0 in this.OptionsPropMatcher.MultiMatch(0, @tdTableFunction.Options, __currBS, ctxt))
                            {
                                __currBS = __cr0;
                                IEnumerable<IMatchResult> retSub;
                                if (@tdTableFunction.AsClause.HasValue && this.AsClausePropMatcher.Specified)
                                {
                                    retSub = this.AsClausePropMatcher.Matcher.MultiMatchCompound(@tdTableFunction.AsClause.Value, __currBS, ctxt);
                                }
                                else if (!@tdTableFunction.AsClause.HasValue && !this.AsClausePropMatcher.Specified)
                                {
                                    retSub = MatchResult.SingleElementSequence(__currBS);
                                }
                                else
                                {
                                    // The presence checks depend only on the node and the pattern,
                                    // so ending the whole enumeration here loses no result a later
                                    // combination could have produced.
                                    yield break;
                                }
                                foreach (IMatchResult __cr1 in retSub)
                                {
                                    __currBS = __cr1;
                                    IEnumerable<IMatchResult> retSub0;
                                    if (@tdTableFunction.ColumnNamesSequence.HasValue && this.ColumnNamesSequencePropMatcher.Specified)
                                    {
                                        retSub0 = this.ColumnNamesSequencePropMatcher.Matcher.MultiMatchCompound(@tdTableFunction.ColumnNamesSequence.Value, __currBS, ctxt);
                                    }
                                    else if (!@tdTableFunction.ColumnNamesSequence.HasValue && !this.ColumnNamesSequencePropMatcher.Specified)
                                    {
                                        retSub0 = MatchResult.SingleElementSequence(__currBS);
                                    }
                                    else
                                    {
                                        // Same reasoning for ColumnNamesSequence: no result has
                                        // been yielded before this point, because every yield lies
                                        // past this check.
                                        yield break;
                                    }
                                    foreach (IMatchResult __cr2 in retSub0)
                                    {
                                        __currBS = __cr2;
                                        yield return __currBS;
                                    }
                                }
                            }
                        }
                    }
                }

                /// <summary>
                /// Emits "(TdTableFunction _: ((@`_.Function` :F)&amp;(@`_.Options`
                /// :O)&amp;(@`_.AsClause` :A)&amp;(@`_.ColumnNamesSequence` :C)))".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("TdTableFunction _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Function` :");
                    this.FunctionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Options` :");
                    this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.AsClause` :");
                    this.AsClausePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.ColumnNamesSequence` :");
                    this.ColumnNamesSequencePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        /// <summary>
        /// Matches a TdTryCast by its two required properties, Instring and then Type.
        /// </summary>
        public class TdTryCastMatcher: BaseTypeMatcher
        {
                private IMatcher InstringPropMatcher;
                private IMatcher TypePropMatcher;

                public TdTryCastMatcher(IMatcher InstringPropMatcher, IMatcher TypePropMatcher)
                {
                    this.InstringPropMatcher = InstringPropMatcher;
                    this.TypePropMatcher = TypePropMatcher;
                }

                /// <summary>
                /// Both sub-matches must succeed. The result is the two combined, or else the first
                /// failure unchanged.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is TdTryCast @tdTryCast)
                    {
                        IMatchResult ret = new MatchResult(true);
                        IMatchResult retSub;
                        retSub = this.InstringPropMatcher.MatchCompound(@tdTryCast.Instring);
                        if (!retSub.Success)
                        {
                            return retSub;
                        }
                        ret = ret.Combine(retSub);
                        retSub = this.TypePropMatcher.MatchCompound(@tdTryCast.Type);
                        if (!retSub.Success)
                        {
                            return retSub;
                        }
                        ret = ret.Combine(retSub);
                        return ret;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }

                /// <summary>
                /// Yields one state for each pair of an Instring result and a Type result reached
                /// from it. For example, two Instring alternatives that each allow one Type
                /// alternative give two results.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult __currBS = currBs;
                    if (compound is TdTryCast @tdTryCast)
                    {
                        foreach (IMatchResult __cr in this.InstringPropMatcher.MultiMatchCompound(@tdTryCast.Instring, __currBS, ctxt))
                        {
                            __currBS = __cr;
                            foreach (IMatchResult __cr0 in this.TypePropMatcher.MultiMatchCompound(@tdTryCast.Type, __currBS, ctxt))
                            {
                                __currBS = __cr0;
                                yield return __currBS;
                            }
                        }
                    }
                }

                /// <summary>
                /// Emits "(TdTryCast _: ((@`_.Instring` :I)&amp;(@`_.Type` :T)))".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("TdTryCast _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Instring` :");
                    this.InstringPropMatcher.GenerateMatchinePattern(builder);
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
        public partial class TdUDFMatcher: BaseTypeMatcher
        {
                /// <summary>
                /// Required sub-matcher for the node's Function property.
                /// </summary>
                private IMatcher FunctionPropMatcher;
                /// <summary>
                /// Choice sub-matcher for the two-way Returns property, checked by the same Kind
                /// rule as in TdReturnsNameOrListMatcher.
                /// </summary>
                private ChoiceMatcher ReturnsPropMatcher;

                public TdUDFMatcher(IMatcher FunctionPropMatcher, ChoiceMatcher ReturnsPropMatcher)
                {
                    this.FunctionPropMatcher = FunctionPropMatcher;
                    this.ReturnsPropMatcher = ReturnsPropMatcher;
                }

                /// <summary>
                /// Matches Function first, then Returns by the Kind rule. A Kind mismatch, or a
                /// Kind other than 1 or 2, fails without calling the choice's inner matcher.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is TdUDF @tdUDF)
                    {
                        IMatchResult ret = new MatchResult(true);
                        IMatchResult retSub;
                        retSub = this.FunctionPropMatcher.MatchCompound(@tdUDF.Function);
                        if (!retSub.Success)
                        {
                            return retSub;
                        }
                        ret = ret.Combine(retSub);
                        if (@tdUDF.Returns.Kind == this.ReturnsPropMatcher.Kind)
                        {
                            if (@tdUDF.Returns.Kind == 1)
                            {
                                retSub = this.ReturnsPropMatcher.Matcher.MatchCompound(@tdUDF.Returns.Value1);
                            }
                            else if (@tdUDF.Returns.Kind == 2)
                            {
                                retSub = this.ReturnsPropMatcher.Matcher.MatchCompound(@tdUDF.Returns.Value2);
                            }
                            else
                            {
                                retSub = MatchResult.Fail;
                            }
                        }
                        else
                        {
                            retSub = MatchResult.Fail;
                        }
                        if (!retSub.Success)
                        {
                            return retSub;
                        }
                        ret = ret.Combine(retSub);
                        return ret;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }

                /// <summary>
                /// For each Function result, enumerates the chosen Returns alternative from that
                /// state and yields every result.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult __currBS = currBs;
                    if (compound is TdUDF @tdUDF)
                    {
                        foreach (IMatchResult __cr in this.FunctionPropMatcher.MultiMatchCompound(@tdUDF.Function, __currBS, ctxt))
                        {
                            __currBS = __cr;
                            IEnumerable<IMatchResult> retSub;
                            if (@tdUDF.Returns.Kind == this.ReturnsPropMatcher.Kind)
                            {
                                if (@tdUDF.Returns.Kind == 1)
                                {
                                    retSub = this.ReturnsPropMatcher.Matcher.MultiMatchCompound(@tdUDF.Returns.Value1, __currBS, ctxt);
                                }
                                else
                                {
                                    if (@tdUDF.Returns.Kind != 2)
                                    {
                                        // break leaves the loop over Function results, after which
                                        // the method ends, so it acts as the end of the
                                        // enumeration. The Kind check does not depend on the
                                        // state, so every Function result would reach it too.
                                        break;
                                    }
                                    retSub = this.ReturnsPropMatcher.Matcher.MultiMatchCompound(@tdUDF.Returns.Value2, __currBS, ctxt);
                                }
                            }
                            else
                            {
                                // On a Kind mismatch the enumeration ends early in the same way
                                // and yields nothing.
                                break;
                            }
                            foreach (IMatchResult __cr0 in retSub)
                            {
                                __currBS = __cr0;
                                yield return __currBS;
                            }
                        }
                    }
                }
            }
    }
}
