/*
 * Matches a TdsTptDefineOperator node against four sub-matchers, one per property: OperatorName,
 * the optional Description, the two-way OperatorType choice and AttributeList. Match tests them in
 * that order, merging each success into one result and returning the first failure as it stands.
 * MultiMatchCompound enumerates, in the same order, every combination of alternatives the
 * sub-matchers produce from a starting state. GenerateMatchinePattern renders the same four parts
 * as text.
 */
namespace Miberia.T12Data.Script.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;
    
    
    /// <summary>
    /// Generated type
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        
        /// <summary>
        /// Generated type
        /// </summary>
        public class TdsTptDefineOperatorMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// A plain IMatcher field is always applied; unlike an OptionMatcher, it has no
            /// presence check.
            /// </summary>
            private IMatcher OperatorNamePropMatcher;
            
            /// <summary>
            /// Specified has to agree with whether the node has a Description; Matcher is used only
            /// when both sides hold a value.
            /// </summary>
            private OptionMatcher DescriptionPropMatcher;
            
            /// <summary>
            /// Kind names the alternative the pattern expects: 1 for Value1, 2 for Value2.
            /// </summary>
            private ChoiceMatcher OperatorTypePropMatcher;
            
            private IMatcher AttributeListPropMatcher;
            
            /// <summary>
            /// Parameter order mirrors the order in which the properties are matched and rendered.
            /// </summary>
            public TdsTptDefineOperatorMatcher(IMatcher OperatorNamePropMatcher, OptionMatcher DescriptionPropMatcher, ChoiceMatcher OperatorTypePropMatcher, IMatcher AttributeListPropMatcher)
            {
                this.OperatorNamePropMatcher = OperatorNamePropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.OperatorTypePropMatcher = OperatorTypePropMatcher;
                this.AttributeListPropMatcher = AttributeListPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is TdsTptDefineOperator))
                {
                    TdsTptDefineOperator t = ((TdsTptDefineOperator)(compound));
                    IMatchResult bs = new MatchResult(true);
                    IMatchResult cm;
                    // OperatorName is required, so it is matched with no presence check; a failure
                    // here skips all later properties.
                    cm = this.OperatorNamePropMatcher.MatchCompound(t.OperatorName);
                    if (!cm.Success)
                    {
                        return cm;
                    }
                    else
                    {
                        bs = bs.Combine(cm);
                    }
                    // Example: a pattern without a Description and a node without one give an
                    // empty success; if only one of them has it, the match fails.
                    if (((t.Description.HasValue && this.DescriptionPropMatcher.Specified)))
                    {
                        cm = this.DescriptionPropMatcher.Matcher.MatchCompound(t.Description.Value);
                    }
                    else
                    {
                        if (((!t.Description.HasValue && !this.DescriptionPropMatcher.Specified)))
                        {
                            cm = new MatchResult(true);
                        }
                        else
                        {
                            cm = MatchResult.Fail;
                        }
                    }
                    if (!cm.Success)
                    {
                        return cm;
                    }
                    else
                    {
                        bs = bs.Combine(cm);
                    }
                    // The node's OperatorType must be the same alternative as the pattern's; any
                    // Kind other than 1 or 2 fails even when both agree.
                    if ((t.OperatorType.Kind == this.OperatorTypePropMatcher.Kind))
                    {
                        if ((t.OperatorType.Kind == 1))
                        {
                            cm = this.OperatorTypePropMatcher.Matcher.MatchCompound(t.OperatorType.Value1);
                        }
                        else
                        {
                            if ((t.OperatorType.Kind == 2))
                            {
                                cm = this.OperatorTypePropMatcher.Matcher.MatchCompound(t.OperatorType.Value2);
                            }
                            else
                            {
                                cm = MatchResult.Fail;
                            }
                        }
                    }
                    else
                    {
                        cm = MatchResult.Fail;
                    }
                    if (!cm.Success)
                    {
                        return cm;
                    }
                    else
                    {
                        bs = bs.Combine(cm);
                    }
                    cm = this.AttributeListPropMatcher.MatchCompound(t.AttributeList);
                    if (!cm.Success)
                    {
                        return cm;
                    }
                    else
                    {
                        bs = bs.Combine(cm);
                    }
                    // bs now combines the results of all four properties.
                    return bs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Lazy iterator; a node of another type produces an empty sequence rather than a
            /// failure.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is TdsTptDefineOperator))
                {
                    TdsTptDefineOperator t = ((TdsTptDefineOperator)(compound));
                    foreach (IMatchResult _bs in this.OperatorNamePropMatcher.MultiMatchCompound(t.OperatorName, bs, ctxt))
                    {
                        System.Collections.Generic.IEnumerable<IMatchResult> _bsStack0;
                        bs = _bs;
                        if (((t.Description.HasValue && this.DescriptionPropMatcher.Specified)))
                        {
                            _bsStack0 = this.DescriptionPropMatcher.Matcher.MultiMatchCompound(t.Description.Value, bs, ctxt);
                        }
                        else
                        {
                            if (((!t.Description.HasValue && !this.DescriptionPropMatcher.Specified)))
                            {
                                _bsStack0 = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // A plain break leaves the loop over OperatorName results; as
                                // nothing follows that loop, the enumeration ends without
                                // yielding. The test does not depend on bs, so no other
                                // OperatorName result could pass it either.
                                break;
                            }
                        }
                        foreach (IMatchResult _bs1 in _bsStack0)
                        {
                            System.Collections.Generic.IEnumerable<IMatchResult> _bsStack1;
                            bs = _bs1;
                            if ((t.OperatorType.Kind == this.OperatorTypePropMatcher.Kind))
                            {
                                if ((t.OperatorType.Kind == 1))
                                {
                                    _bsStack1 = this.OperatorTypePropMatcher.Matcher.MultiMatchCompound(t.OperatorType.Value1, bs, ctxt);
                                }
                                else
                                {
                                    if ((t.OperatorType.Kind == 2))
                                    {
                                        _bsStack1 = this.OperatorTypePropMatcher.Matcher.MultiMatchCompound(t.OperatorType.Value2, bs, ctxt);
                                    }
                                    else
                                    {
                                        // Here yield break ends the whole enumeration. The Kind
                                        // test depends only on the node and the pattern, so later
                                        // alternatives would fail it too.
                                        yield break;
                                    }
                                }
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (IMatchResult _bs2 in _bsStack1)
                            {
                                bs = _bs2;
                                // AttributeList is matched last, and every one of its results is
                                // yielded as a complete match.
                                foreach (IMatchResult _bs3 in this.AttributeListPropMatcher.MultiMatchCompound(t.AttributeList, bs, ctxt))
                                {
                                    bs = _bs3;
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// For sub-pattern texts A to D the output is (TdsTptDefineOperator _:
            /// ((@`_.OperatorName` :A)&amp;(@`_.Description` :B)&amp;(@`_.OperatorType`
            /// :C)&amp;(@`_.AttributeList` :D))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTptDefineOperator _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OperatorName` :");
                this.OperatorNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Description` :");
                this.DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OperatorType` :");
                this.OperatorTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AttributeList` :");
                this.AttributeListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
