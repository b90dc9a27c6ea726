/*
 * Matches nodes of four node types in the SAP parts of the syntax tree against patterns built from
 * property matchers. Each matcher class first checks that a node is its target type, then checks
 * the node's properties one at a time, in a fixed order, against the property matchers passed to
 * its constructor. Match gives a single result and stops at the first property that fails. In the
 * first three classes, MultiMatchCompound lazily yields every combination of alternative results
 * through nested loops, and GenerateMatchinePattern writes the pattern as text. Nullable
 * properties are paired with OptionMatcher instances and follow a presence rule: a node value and
 * a specified matcher must both be present, or both be absent.
 */
namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Text;
    using System.Collections.Generic;
    
    
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class InfPcSapStructureFieldMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Name and DataType are required matchers and are consulted on every successful type
            /// test. Precision, Scale and Order are OptionMatchers because the node's matching
            /// properties are nullable, so each one carries whether a sub-matcher was specified.
            /// </summary>
            public InfPcSapStructureFieldMatcher(IMatcher NamePropMatcher, IMatcher DataTypePropMatcher, OptionMatcher PrecisionPropMatcher, OptionMatcher ScalePropMatcher, OptionMatcher OrderPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.PrecisionPropMatcher = PrecisionPropMatcher;
                this.ScalePropMatcher = ScalePropMatcher;
                this.OrderPropMatcher = OrderPropMatcher;
            }
            
            /// <summary>
            /// Checks the properties in the order Name, DataType, Precision, Scale, Order. Each
            /// successful property result is folded into an accumulator with Combine. The first
            /// failing result is returned exactly as the property matcher produced it, not merged
            /// into the accumulator, so later properties are never evaluated once one fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // A null compound fails the is test as well, so both null and any other node type
                // fall through to MatchResult.Fail.
                if (compound is InfPcSapStructureField)
                {
                    InfPcSapStructureField specific = ((InfPcSapStructureField)(compound));
                    // The accumulator starts as a plain success, so Combine always has a left-hand
                    // result even when the first property contributes nothing of its own.
                    IMatchResult baseResult = (new MatchResult(true));
                    // Name is matched before DataType, so a node with the wrong name returns the
                    // Name matcher's own failure result and DataType is never examined.
                    var result = NamePropMatcher.MatchCompound(specific.Name);
                    if (!result.Success)
                    {
                        return result;
                    }
                    baseResult = baseResult.Combine(result);
                    result = DataTypePropMatcher.MatchCompound(specific.DataType);
                    if (!result.Success)
                    {
                        return result;
                    }
                    baseResult = baseResult.Combine(result);
                    // Presence rule for an optional property. If the value and the matcher are
                    // both present, the inner matcher decides. If both are absent, the step
                    // succeeds. A mismatch fails. For example, Precision = 10 with an unspecified
                    // PrecisionPropMatcher goes to the else branch and fails, and so does a null
                    // Precision with a specified matcher.
                    if (specific.Precision.HasValue && PrecisionPropMatcher.Specified)
                    {
                        // Only the unwrapped Value is passed to the inner matcher, so the inner
                        // matcher never sees a null.
                        result = PrecisionPropMatcher.Matcher.MatchCompound(specific.Precision.Value);
                    }
                    else if (!specific.Precision.HasValue && !PrecisionPropMatcher.Specified)
                    {
                        // A fresh success adds nothing when combined; it only lets the shared
                        // failure check below pass.
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    // This single check covers all three branches above, including the inner
                    // matcher rejecting a present value.
                    if (!result.Success)
                    {
                        return result;
                    }
                    baseResult = baseResult.Combine(result);
                    // Scale uses the same presence rule as Precision. A node with Precision set
                    // and Scale null therefore needs a specified Precision matcher and an
                    // unspecified Scale matcher.
                    if (specific.Scale.HasValue && ScalePropMatcher.Specified)
                    {
                        result = ScalePropMatcher.Matcher.MatchCompound(specific.Scale.Value);
                    }
                    else if (!specific.Scale.HasValue && !ScalePropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success)
                    {
                        return result;
                    }
                    baseResult = baseResult.Combine(result);
                    // Order is the last property checked, so a mismatch here is reached only after
                    // all four earlier properties have succeeded.
                    if (specific.Order.HasValue && OrderPropMatcher.Specified)
                    {
                        result = OrderPropMatcher.Matcher.MatchCompound(specific.Order.Value);
                    }
                    else if (!specific.Order.HasValue && !OrderPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success)
                    {
                        return result;
                    }
                    baseResult = baseResult.Combine(result);
                    // The result holds the combination of all five property results, in the same
                    // order as the checks.
                    return baseResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Returns a lazy iterator, so no property matcher runs until the caller enumerates.
            /// Each yielded result continues from currBs through Name, DataType, Precision, Scale
            /// and Order. The number of results is the product of the alternatives at each step.
            /// For example, 2 Name results, 3 DataType results and single results for the rest give
            /// 6 yields, in depth-first order.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // baseResult2 carries the result reached so far into each nested matcher call. It
                // is reassigned at the top of every loop body, so each branch starts from its
                // parent's result rather than from a sibling's.
                var baseResult2 = currBs;
                // For null or any other node type the iterator ends without yielding, which is
                // this method's form of failure.
                if (compound is InfPcSapStructureField)
                {
                    InfPcSapStructureField specific = ((InfPcSapStructureField)(compound));
                    foreach (var name in NamePropMatcher.MultiMatchCompound(specific.Name, baseResult2, ctxt))
                    {
                        baseResult2 = name;
                        // DataType is matched again for every Name alternative, so its
                        // alternatives are computed per branch from that branch's binding.
                        foreach (var dataType in DataTypePropMatcher.MultiMatchCompound(specific.DataType, baseResult2, ctxt))
                        {
                            baseResult2 = dataType;
                            IEnumerable<IMatchResult> precisionResults;
                            // Same presence rule as in Match, but both successful cases produce a
                            // sequence so the nesting stays uniform.
                            if (specific.Precision.HasValue && PrecisionPropMatcher.Specified)
                            {
                                precisionResults = this.PrecisionPropMatcher.Matcher.MultiMatchCompound(specific.Precision.Value, baseResult2, ctxt);
                            }
                            else if (!specific.Precision.HasValue && !PrecisionPropMatcher.Specified)
                            {
                                // When both sides are absent, the current result passes through
                                // unchanged as a one-element sequence, so the loop below runs
                                // exactly once.
                                precisionResults = MatchResult.SingleElementSequence(baseResult2);
                            }
                            else
                            {
                                // yield break ends the whole enumeration, not just this branch.
                                // Presence and Specified do not change between iterations, so a
                                // mismatch is hit on the first Name and DataType pair, before
                                // anything is yielded, and the sequence is empty.
                                yield break;
                            }
                            foreach (var precision in precisionResults)
                            {
                                IEnumerable<IMatchResult> scaleResults;
                                // The current precision alternative becomes the base for the Scale
                                // matcher. Without this reassignment, Scale would be matched
                                // against the DataType result and lose the Precision bindings.
                                baseResult2 = precision;
                                if (specific.Scale.HasValue && ScalePropMatcher.Specified)
                                {
                                    scaleResults = this.ScalePropMatcher.Matcher.MultiMatchCompound(specific.Scale.Value, baseResult2, ctxt);
                                }
                                else if (!specific.Scale.HasValue && !ScalePropMatcher.Specified)
                                {
                                    scaleResults = MatchResult.SingleElementSequence(baseResult2);
                                }
                                else
                                {
                                    // As with Precision, a Scale presence mismatch is reached on
                                    // the first pass through the enclosing loops, so this ends the
                                    // iterator with no yields.
                                    yield break;
                                }
                                foreach (var scale in scaleResults)
                                {
                                    baseResult2 = scale;
                                    IEnumerable<IMatchResult> OrderResults;
                                    if (specific.Order.HasValue && OrderPropMatcher.Specified)
                                    {
                                        OrderResults = this.OrderPropMatcher.Matcher.MultiMatchCompound(specific.Order.Value, baseResult2, ctxt);
                                    }
                                    else if (!specific.Order.HasValue && !OrderPropMatcher.Specified)
                                    {
                                        OrderResults = MatchResult.SingleElementSequence(baseResult2);
                                    }
                                    else
                                    {
                                        // This Order mismatch check also runs only after the
                                        // earlier matchers have produced at least one alternative.
                                        // Because it does not depend on the loop values, it ends
                                        // the iterator before the first yield.
                                        yield break;
                                    }
                                    foreach (var Order in OrderResults)
                                    {
                                        baseResult2 = Order;
                                        // Each full path through the five properties yields one
                                        // result, and control returns here to try the next Order
                                        // alternative, then the next Scale alternative, and so on
                                        // outward.
                                        yield return baseResult2;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes the pattern as text. The type name is bound to an underscore, and one
            /// parenthesised group per property is joined with ampersands. The output has the shape
            /// (InfPcSapStructureField _: ((@`_.Name` :N)&amp;(@`_.DataType`
            /// :D)&amp;(@`_.Precision` :P)&amp;(@`_.Scale` :S)&amp;(@`_.Order` :O))), where each
            /// letter is the text the sub-matcher writes.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcSapStructureField _");
                builder.Append(": (");
                builder.Append("(");
                // Each group labels the property path relative to the underscore binding, then
                // lets the property's matcher append its own pattern after the colon.
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                this.DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Precision` :");
                // The OptionMatcher writes its own text, so any way of showing an unspecified
                // option comes from it and not from this method.
                this.PrecisionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Scale` :");
                this.ScalePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Order` :");
                this.OrderPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closing parentheses balance the "(" opening the property list and the
                // outer "(" written first, keeping the output balanced for nested matchers.
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches InfPcSapTableInstanceParam nodes. It follows the same scheme as the structure
        /// field matcher, but it mixes required, optional and sequence properties in the order
        /// Name, Type, Value, ValueType, SapFuncInstanceParamFlds.
        /// </summary>
        public class InfPcSapTableInstanceParamMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            private IMatcher TypePropMatcher;
            /// <summary>
            /// Value is the only nullable property here, so it alone uses an OptionMatcher.
            /// ValueType is matched directly on every successful type test.
            /// </summary>
            private OptionMatcher ValuePropMatcher;
            private IMatcher ValueTypePropMatcher;
            /// <summary>
            /// Matches the node's list of InfPcSapFuncInstanceParamFld children as a sequence
            /// rather than as one compound.
            /// </summary>
            private ISeqMatcher<InfPcSapFuncInstanceParamFld> SapFuncInstanceParamFldsPropMatcher;
            
            /// <summary>
            /// Stores the five matchers exactly as given. Nothing is checked here, so a null
            /// argument shows up only when Match or MultiMatchCompound uses it.
            /// </summary>
            public InfPcSapTableInstanceParamMatcher(IMatcher NamePropMatcher, IMatcher TypePropMatcher, OptionMatcher ValuePropMatcher, IMatcher ValueTypePropMatcher, ISeqMatcher<InfPcSapFuncInstanceParamFld> SapFuncInstanceParamFldsPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.TypePropMatcher = TypePropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
                this.ValueTypePropMatcher = ValueTypePropMatcher;
                this.SapFuncInstanceParamFldsPropMatcher = SapFuncInstanceParamFldsPropMatcher;
            }
            
            /// <summary>
            /// Checks the five properties in a fixed order and returns the first failing result
            /// unchanged. Otherwise it returns the combination of all five results.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is InfPcSapTableInstanceParam)
                {
                    InfPcSapTableInstanceParam specific = ((InfPcSapTableInstanceParam)(compound));
                    IMatchResult baseResult = (new MatchResult(true));
                    var result = NamePropMatcher.MatchCompound(specific.Name);
                    if (!result.Success)
                    {
                        return result;
                    }
                    baseResult = baseResult.Combine(result);
                    result = TypePropMatcher.MatchCompound(specific.Type);
                    if (!result.Success)
                    {
                        return result;
                    }
                    baseResult = baseResult.Combine(result);
                    // Presence rule for Value: a present Value with a specified matcher is
                    // delegated, both absent succeeds, and either alone fails. For example, a node
                    // with no Value checked against a specified Value matcher fails here before
                    // ValueType is looked at.
                    if (specific.Value.HasValue && ValuePropMatcher.Specified)
                    {
                        result = ValuePropMatcher.Matcher.MatchCompound(specific.Value.Value);
                    }
                    else if (!specific.Value.HasValue && !ValuePropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success)
                    {
                        return result;
                    }
                    baseResult = baseResult.Combine(result);
                    // ValueType is checked after the optional Value, so a Value mismatch stops the
                    // match first.
                    result = ValueTypePropMatcher.MatchCompound(specific.ValueType);
                    if (!result.Success)
                    {
                        return result;
                    }
                    baseResult = baseResult.Combine(result);
                    // The sequence matcher starts at index 0 of the child list, so the pattern is
                    // applied from the first element.
                    result = SapFuncInstanceParamFldsPropMatcher.Match(0, specific.SapFuncInstanceParamFlds);
                    if (!result.Success)
                    {
                        return result;
                    }
                    baseResult = baseResult.Combine(result);
                    // Reaching here means every property, including the child sequence, has
                    // succeeded.
                    return baseResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Lazily yields one result per combination of alternatives across Name, Type, Value,
            /// ValueType and the child sequence. Each nested call starts from the result reached by
            /// its enclosing loop.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var baseResult2 = currBs;
                if (compound is InfPcSapTableInstanceParam)
                {
                    InfPcSapTableInstanceParam specific = ((InfPcSapTableInstanceParam)(compound));
                    foreach (var name in NamePropMatcher.MultiMatchCompound(specific.Name, baseResult2, ctxt))
                    {
                        baseResult2 = name;
                        foreach (var type in TypePropMatcher.MultiMatchCompound(specific.Type, baseResult2, ctxt))
                        {
                            baseResult2 = type;
                            IEnumerable<IMatchResult> valueResults;
                            if (specific.Value.HasValue && ValuePropMatcher.Specified)
                            {
                                // A present Value is matched with the current Name and Type result
                                // as its base, so its bindings build on theirs.
                                valueResults = this.ValuePropMatcher.Matcher.MultiMatchCompound(specific.Value.Value, baseResult2, ctxt);
                            }
                            else if (!specific.Value.HasValue && !ValuePropMatcher.Specified)
                            {
                                valueResults = MatchResult.SingleElementSequence(baseResult2);
                            }
                            else
                            {
                                // Ends the iterator with no results when Value presence and the
                                // matcher disagree. The condition is the same on every iteration,
                                // so it fires on the first Name and Type pair.
                                yield break;
                            }
                            foreach (var value in valueResults)
                            {
                                baseResult2 = value;
                                // ValueType is matched again under each Value alternative, so its
                                // alternatives always start from that alternative's result.
                                foreach (var valueType in ValueTypePropMatcher.MultiMatchCompound(specific.ValueType, baseResult2, ctxt))
                                {
                                    baseResult2 = valueType;
                                    // Sequence alternatives start at index 0 of the child list.
                                    // Each one they produce becomes a complete result and is
                                    // yielded at once.
                                    foreach (var sapFuncInstanceParamFlds in SapFuncInstanceParamFldsPropMatcher.MultiMatch(0, specific.SapFuncInstanceParamFlds, baseResult2, ctxt))
                                    {
                                        baseResult2 = sapFuncInstanceParamFlds;
                                        yield return baseResult2;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes the same kind of text as the structure field pattern, with groups for Name,
            /// Type, Value, ValueType and SapFuncInstanceParamFlds in the order that Match checks
            /// them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcSapTableInstanceParam _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Type` :");
                this.TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ValueType` :");
                this.ValueTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SapFuncInstanceParamFlds` :");
                // The sequence matcher writes its own text for the whole child list inside this
                // single labelled group.
                this.SapFuncInstanceParamFldsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches InfPcSapTableParam nodes. Name and Type are required, and Def, IsOptional and
        /// Order are nullable properties checked with the option presence rule, in that order.
        /// </summary>
        public class InfPcSapTableParamMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            private IMatcher TypePropMatcher;
            /// <summary>
            /// These three OptionMatchers pair with nullable properties of the node. Each one's
            /// Specified flag must agree with whether the node has a value.
            /// </summary>
            private OptionMatcher DefPropMatcher;
            private OptionMatcher IsOptionalPropMatcher;
            private OptionMatcher OrderPropMatcher;
            
            public InfPcSapTableParamMatcher(IMatcher NamePropMatcher, IMatcher TypePropMatcher, OptionMatcher DefPropMatcher, OptionMatcher IsOptionalPropMatcher, OptionMatcher OrderPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.TypePropMatcher = TypePropMatcher;
                this.DefPropMatcher = DefPropMatcher;
                this.IsOptionalPropMatcher = IsOptionalPropMatcher;
                this.OrderPropMatcher = OrderPropMatcher;
            }
            
            /// <summary>
            /// Evaluates Name, Type, Def, IsOptional and Order in turn and stops at the first
            /// failure. On success it returns the combined result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is InfPcSapTableParam)
                {
                    InfPcSapTableParam specific = ((InfPcSapTableParam)(compound));
                    IMatchResult baseResult = (new MatchResult(true));
                    var result = NamePropMatcher.MatchCompound(specific.Name);
                    if (!result.Success)
                    {
                        return result;
                    }
                    baseResult = baseResult.Combine(result);
                    result = TypePropMatcher.MatchCompound(specific.Type);
                    if (!result.Success)
                    {
                        return result;
                    }
                    baseResult = baseResult.Combine(result);
                    // Def follows the presence rule: a present Def with a specified matcher is
                    // delegated, both absent succeeds, and either alone fails.
                    if (specific.Def.HasValue && DefPropMatcher.Specified)
                    {
                        result = DefPropMatcher.Matcher.MatchCompound(specific.Def.Value);
                    }
                    else if (!specific.Def.HasValue && !DefPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success)
                    {
                        return result;
                    }
                    baseResult = baseResult.Combine(result);
                    // IsOptional is nullable, so a node where it is unset matches only a pattern
                    // that leaves IsOptional unspecified. For example, a null IsOptional with a
                    // specified IsOptionalPropMatcher goes to the else branch and fails.
                    if (specific.IsOptional.HasValue && IsOptionalPropMatcher.Specified)
                    {
                        result = IsOptionalPropMatcher.Matcher.MatchCompound(specific.IsOptional.Value);
                    }
                    else if (!specific.IsOptional.HasValue && !IsOptionalPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success)
                    {
                        return result;
                    }
                    baseResult = baseResult.Combine(result);
                    // Order is checked last, so a node failing both Def and Order reports the Def
                    // failure.
                    if (specific.Order.HasValue && OrderPropMatcher.Specified)
                    {
                        result = OrderPropMatcher.Matcher.MatchCompound(specific.Order.Value);
                    }
                    else if (!specific.Order.HasValue && !OrderPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success)
                    {
                        return result;
                    }
                    baseResult = baseResult.Combine(result);
                    return baseResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Lazily yields every combination of alternatives in the order Name, Type, Def,
            /// IsOptional, Order. A presence mismatch on any optional property ends the sequence
            /// before the first yield.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var baseResult2 = currBs;
                if (compound is InfPcSapTableParam)
                {
                    InfPcSapTableParam specific = ((InfPcSapTableParam)(compound));
                    foreach (var name in NamePropMatcher.MultiMatchCompound(specific.Name, baseResult2, ctxt))
                    {
                        baseResult2 = name;
                        foreach (var type in TypePropMatcher.MultiMatchCompound(specific.Type, baseResult2, ctxt))
                        {
                            baseResult2 = type;
                            IEnumerable<IMatchResult> defResults;
                            if (specific.Def.HasValue && DefPropMatcher.Specified)
                            {
                                defResults = this.DefPropMatcher.Matcher.MultiMatchCompound(specific.Def.Value, baseResult2, ctxt);
                            }
                            else if (!specific.Def.HasValue && !DefPropMatcher.Specified)
                            {
                                defResults = MatchResult.SingleElementSequence(baseResult2);
                            }
                            else
                            {
                                // The Def presence check does not depend on the loop values, so a
                                // mismatch ends the iterator on the first Name and Type pair.
                                yield break;
                            }
                            foreach (var def in defResults)
                            {
                                IEnumerable<IMatchResult> isOptionalResults;
                                baseResult2 = def;
                                if (specific.IsOptional.HasValue && IsOptionalPropMatcher.Specified)
                                {
                                    isOptionalResults = this.IsOptionalPropMatcher.Matcher.MultiMatchCompound(specific.IsOptional.Value, baseResult2, ctxt);
                                }
                                else if (!specific.IsOptional.HasValue && !IsOptionalPropMatcher.Specified)
                                {
                                    isOptionalResults = MatchResult.SingleElementSequence(baseResult2);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (var isOptional in isOptionalResults)
                                {
                                    IEnumerable<IMatchResult> OrderResults;
                                    // The IsOptional alternative becomes the base for Order, so
                                    // Order's bindings build on every earlier step.
                                    baseResult2 = isOptional;
                                    if (specific.Order.HasValue && OrderPropMatcher.Specified)
                                    {
                                        OrderResults = this.OrderPropMatcher.Matcher.MultiMatchCompound(specific.Order.Value, baseResult2, ctxt);
                                    }
                                    else if (!specific.Order.HasValue && !OrderPropMatcher.Specified)
                                    {
                                        OrderResults = MatchResult.SingleElementSequence(baseResult2);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (var Order in OrderResults)
                                    {
                                        baseResult2 = Order;
                                        // One result is yielded for each full path. The loops then
                                        // go back to try the next Order, IsOptional, Def, Type and
                                        // Name alternatives, from innermost to outermost.
                                        yield return baseResult2;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes groups for Name, Type, Def, IsOptional and Order, joined by ampersands inside
            /// the "(InfPcSapTableParam _: (" wrapper.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcSapTableParam _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Type` :");
                this.TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Def` :");
                this.DefPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IsOptional` :");
                this.IsOptionalPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Order` :");
                this.OrderPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class InfPcSapVariableMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Name, SubType and DsqInstName are required matchers. The other six are
            /// OptionMatchers for nullable properties of the variable node, and each one's
            /// Specified flag must agree with whether the node has a value.
            /// </summary>
            private IMatcher NamePropMatcher;
            private IMatcher SubTypePropMatcher;
            private OptionMatcher VarDefPropMatcher;
            private OptionMatcher DataTypePropMatcher;
            private OptionMatcher ScalePropMatcher;
            private OptionMatcher PrecisionPropMatcher;
            private OptionMatcher DefaultValuePropMatcher;
            private OptionMatcher IsOutputPortPropMatcher;
            private IMatcher DsqInstNamePropMatcher;
            
            /// <summary>
            /// Stores the nine matchers as given. The arguments follow the order of the fields,
            /// which is also the order Match checks them in.
            /// </summary>
            public InfPcSapVariableMatcher(IMatcher NamePropMatcher, IMatcher SubTypePropMatcher, OptionMatcher VarDefPropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher ScalePropMatcher, OptionMatcher PrecisionPropMatcher, OptionMatcher DefaultValuePropMatcher, OptionMatcher IsOutputPortPropMatcher, IMatcher DsqInstNamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.SubTypePropMatcher = SubTypePropMatcher;
                this.VarDefPropMatcher = VarDefPropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.ScalePropMatcher = ScalePropMatcher;
                this.PrecisionPropMatcher = PrecisionPropMatcher;
                this.DefaultValuePropMatcher = DefaultValuePropMatcher;
                this.IsOutputPortPropMatcher = IsOutputPortPropMatcher;
                this.DsqInstNamePropMatcher = DsqInstNamePropMatcher;
            }
            
            /// <summary>
            /// Checks nine properties in the order Name, SubType, VarDef, DataType, Scale,
            /// Precision, DefaultValue, IsOutputPort, DsqInstName. It returns the first failing
            /// result unchanged, or the combination of all nine results. A null or differently
            /// typed compound fails at once.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is InfPcSapVariable)
                {
                    InfPcSapVariable specific = ((InfPcSapVariable)(compound));
                    IMatchResult baseResult = (new MatchResult(true));
                    var result = NamePropMatcher.MatchCompound(specific.Name);
                    if (!result.Success)
                    {
                        return result;
                    }
                    baseResult = baseResult.Combine(result);
                    result = SubTypePropMatcher.MatchCompound(specific.SubType);
                    if (!result.Success)
                    {
                        return result;
                    }
                    baseResult = baseResult.Combine(result);
                    // VarDef uses the presence rule: value and specified matcher delegate, both
                    // absent succeeds, and a mismatch fails.
                    if (specific.VarDef.HasValue && VarDefPropMatcher.Specified)
                    {
                        result = VarDefPropMatcher.Matcher.MatchCompound(specific.VarDef.Value);
                    }
                    else if (!specific.VarDef.HasValue && !VarDefPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success)
                    {
                        return result;
                    }
                    baseResult = baseResult.Combine(result);
                    // DataType is nullable on this node, unlike the required DataType of the
                    // structure field, so it goes through the presence rule here.
                    if (specific.DataType.HasValue && DataTypePropMatcher.Specified)
                    {
                        result = DataTypePropMatcher.Matcher.MatchCompound(specific.DataType.Value);
                    }
                    else if (!specific.DataType.HasValue && !DataTypePropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success)
                    {
                        return result;
                    }
                    baseResult = baseResult.Combine(result);
                    // Scale is checked before Precision here, the reverse of the structure field
                    // matcher. When both fail, Scale's failure is the one returned.
                    if (specific.Scale.HasValue && ScalePropMatcher.Specified)
                    {
                        result = ScalePropMatcher.Matcher.MatchCompound(specific.Scale.Value);
                    }
                    else if (!specific.Scale.HasValue && !ScalePropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success)
                    {
                        return result;
                    }
                    baseResult = baseResult.Combine(result);
                    if (specific.Precision.HasValue && PrecisionPropMatcher.Specified)
                    {
                        result = PrecisionPropMatcher.Matcher.MatchCompound(specific.Precision.Value);
                    }
                    else if (!specific.Precision.HasValue && !PrecisionPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success)
                    {
                        return result;
                    }
                    baseResult = baseResult.Combine(result);
                    // DefaultValue follows the same rule. A variable with a default value
                    // therefore fails against a pattern that leaves DefaultValue unspecified.
                    if (specific.DefaultValue.HasValue && DefaultValuePropMatcher.Specified)
                    {
                        result = DefaultValuePropMatcher.Matcher.MatchCompound(specific.DefaultValue.Value);
                    }
                    else if (!specific.DefaultValue.HasValue && !DefaultValuePropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success)
                    {
                        return result;
                    }
                    baseResult = baseResult.Combine(result);
                    // IsOutputPort is the last optional property. A presence mismatch here stops
                    // the match before DsqInstName is checked.
                    if (specific.IsOutputPort.HasValue && IsOutputPortPropMatcher.Specified)
                    {
                        result = IsOutputPortPropMatcher.Matcher.MatchCompound(specific.IsOutputPort.Value);
                    }
                    else if (!specific.IsOutputPort.HasValue && !IsOutputPortPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success)
                    {
                        return result;
                    }
                    baseResult = baseResult.Combine(result);
                    // DsqInstName is required and checked last, so it is reached only after all
                    // eight earlier properties have succeeded.
                    result = DsqInstNamePropMatcher.MatchCompound(specific.DsqInstName);
                    if (!result.Success)
                    {
                        return result;
                    }
                    baseResult = baseResult.Combine(result);
                    // The combined result folds in all nine property results in the order they
                    // were checked.
                    return baseResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        }
    }
}
