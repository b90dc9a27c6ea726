/*
 * Matches a TdsTptDefineSchema node against five sub-matchers: the required Name; the optional
 * AdjustUnicode, Description and DefaultMacrocharset; and the two-way ColumnsOrFrom choice. Match
 * tests them in that order, merges each success into a single result with Combine and returns the
 * first failure unchanged. MultiMatchCompound follows the same order as nested iterator loops,
 * threading each intermediate result into the next property, so each yielded value is one full
 * combination of alternatives.
 */
namespace Miberia.T12Data.Script.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    
    
    /// <summary>
    /// Generated type
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        
        /// <summary>
        /// Generated type
        /// </summary>
        public partial class TdsTptDefineSchemaMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Required property matcher, applied to every TdsTptDefineSchema without a presence
            /// check.
            /// </summary>
            private IMatcher NamePropMatcher;
            
            /// <summary>
            /// Each OptionMatcher's Specified flag has to agree with whether the node's
            /// corresponding property has a value.
            /// </summary>
            private OptionMatcher AdjustUnicodePropMatcher;
            
            private OptionMatcher DescriptionPropMatcher;
            
            private OptionMatcher DefaultMacrocharsetPropMatcher;
            
            /// <summary>
            /// Kind picks which alternative, Value1 or Value2, the pattern accepts; the same
            /// Matcher is applied to either.
            /// </summary>
            private ChoiceMatcher ColumnsOrFromPropMatcher;
            
            /// <summary>
            /// Parameter order is the order in which both match methods test the properties.
            /// </summary>
            public TdsTptDefineSchemaMatcher(IMatcher NamePropMatcher, OptionMatcher AdjustUnicodePropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher DefaultMacrocharsetPropMatcher, ChoiceMatcher ColumnsOrFromPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.AdjustUnicodePropMatcher = AdjustUnicodePropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.DefaultMacrocharsetPropMatcher = DefaultMacrocharsetPropMatcher;
                this.ColumnsOrFromPropMatcher = ColumnsOrFromPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is TdsTptDefineSchema))
                {
                    TdsTptDefineSchema t = ((TdsTptDefineSchema)(compound));
                    // Empty success that each passing property is combined into.
                    IMatchResult bs = new MatchResult(true);
                    IMatchResult cm;
                    // If Name fails, the match ends at once and the three optional checks are
                    // never reached.
                    cm = this.NamePropMatcher.MatchCompound(t.Name);
                    if (!cm.Success)
                    {
                        return cm;
                    }
                    else
                    {
                        bs = bs.Combine(cm);
                    }
                    // Optional rule: both sides present runs the inner matcher, both absent gives
                    // an empty success, and a mix fails. For example, a node with AdjustUnicode
                    // set, against a pattern that does not specify it, returns MatchResult.Fail.
                    if (((t.AdjustUnicode.HasValue && this.AdjustUnicodePropMatcher.Specified)))
                    {
                        cm = this.AdjustUnicodePropMatcher.Matcher.MatchCompound(t.AdjustUnicode.Value);
                    }
                    else
                    {
                        if (((!t.AdjustUnicode.HasValue && !this.AdjustUnicodePropMatcher.Specified)))
                        {
                            cm = new MatchResult(true);
                        }
                        else
                        {
                            cm = MatchResult.Fail;
                        }
                    }
                    // Returning cm rather than bs discards the results already combined from
                    // earlier properties.
                    if (!cm.Success)
                    {
                        return cm;
                    }
                    else
                    {
                        bs = bs.Combine(cm);
                    }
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
                    // Last optional property; once it passes, only the ColumnsOrFrom choice
                    // remains.
                    if (((t.DefaultMacrocharset.HasValue && this.DefaultMacrocharsetPropMatcher.Specified)))
                    {
                        cm = this.DefaultMacrocharsetPropMatcher.Matcher.MatchCompound(t.DefaultMacrocharset.Value);
                    }
                    else
                    {
                        if (((!t.DefaultMacrocharset.HasValue && !this.DefaultMacrocharsetPropMatcher.Specified)))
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
                    // Kind 1 matches Value1 and Kind 2 matches Value2. If the node and pattern
                    // disagree on Kind, or both give some other Kind, the result is Fail.
                    if ((t.ColumnsOrFrom.Kind == this.ColumnsOrFromPropMatcher.Kind))
                    {
                        if ((t.ColumnsOrFrom.Kind == 1))
                        {
                            cm = this.ColumnsOrFromPropMatcher.Matcher.MatchCompound(t.ColumnsOrFrom.Value1);
                        }
                        else
                        {
                            if ((t.ColumnsOrFrom.Kind == 2))
                            {
                                cm = this.ColumnsOrFromPropMatcher.Matcher.MatchCompound(t.ColumnsOrFrom.Value2);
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
                    // Reached only after all five properties passed.
                    return bs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Lazy iterator seeded with currBs; a node of another type yields nothing. The nesting
            /// gives depth-first order: all alternatives reachable from the first Name result come
            /// before those of the second.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is TdsTptDefineSchema))
                {
                    TdsTptDefineSchema t = ((TdsTptDefineSchema)(compound));
                    foreach (IMatchResult _bs in this.NamePropMatcher.MultiMatchCompound(t.Name, bs, ctxt))
                    {
                        System.Collections.Generic.IEnumerable<IMatchResult> _bsStack0;
                        bs = _bs;
                        if (((t.AdjustUnicode.HasValue && this.AdjustUnicodePropMatcher.Specified)))
                        {
                            _bsStack0 = this.AdjustUnicodePropMatcher.Matcher.MultiMatchCompound(t.AdjustUnicode.Value, bs, ctxt);
                        }
                        else
                        {
                            if (((!t.AdjustUnicode.HasValue && !this.AdjustUnicodePropMatcher.Specified)))
                            {
                                // An absent, unspecified AdjustUnicode adds no alternatives and
                                // passes the current state on alone.
                                _bsStack0 = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // break leaves the loop over Name results, and since nothing
                                // follows it the sequence ends empty. As the test ignores bs, no
                                // later Name result could pass it.
                                break;
                            }
                        }
                        // Each AdjustUnicode alternative continues separately through Description,
                        // DefaultMacrocharset and ColumnsOrFrom.
                        foreach (IMatchResult _bs1 in _bsStack0)
                        {
                            System.Collections.Generic.IEnumerable<IMatchResult> _bsStack1;
                            bs = _bs1;
                            if (((t.Description.HasValue && this.DescriptionPropMatcher.Specified)))
                            {
                                _bsStack1 = this.DescriptionPropMatcher.Matcher.MultiMatchCompound(t.Description.Value, bs, ctxt);
                            }
                            else
                            {
                                if (((!t.Description.HasValue && !this.DescriptionPropMatcher.Specified)))
                                {
                                    _bsStack1 = MatchResult.SingleElementSequence(bs);
                                }
                                else
                                {
                                    // A presence mismatch ends the enumeration. It is found before
                                    // any result has been yielded and depends only on the node and
                                    // the pattern, so no alternatives are lost.
                                    yield break;
                                }
                            }
                            foreach (IMatchResult _bs2 in _bsStack1)
                            {
                                System.Collections.Generic.IEnumerable<IMatchResult> _bsStack2;
                                bs = _bs2;
                                if (((t.DefaultMacrocharset.HasValue && this.DefaultMacrocharsetPropMatcher.Specified)))
                                {
                                    _bsStack2 = this.DefaultMacrocharsetPropMatcher.Matcher.MultiMatchCompound(t.DefaultMacrocharset.Value, bs, ctxt);
                                }
                                else
                                {
                                    if (((!t.DefaultMacrocharset.HasValue && !this.DefaultMacrocharsetPropMatcher.Specified)))
                                    {
                                        _bsStack2 = MatchResult.SingleElementSequence(bs);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                }
                                // Each DefaultMacrocharset alternative is carried into the
                                // ColumnsOrFrom choice separately.
                                foreach (IMatchResult _bs3 in _bsStack2)
                                {
                                    System.Collections.Generic.IEnumerable<IMatchResult> _bsStack3;
                                    bs = _bs3;
                                    // Same Kind test as in Match; a mismatch or an unknown Kind
                                    // ends the enumeration with yield break.
                                    if ((t.ColumnsOrFrom.Kind == this.ColumnsOrFromPropMatcher.Kind))
                                    {
                                        if ((t.ColumnsOrFrom.Kind == 1))
                                        {
                                            _bsStack3 = this.ColumnsOrFromPropMatcher.Matcher.MultiMatchCompound(t.ColumnsOrFrom.Value1, bs, ctxt);
                                        }
                                        else
                                        {
                                            if ((t.ColumnsOrFrom.Kind == 2))
                                            {
                                                _bsStack3 = this.ColumnsOrFromPropMatcher.Matcher.MultiMatchCompound(t.ColumnsOrFrom.Value2, bs, ctxt);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (IMatchResult _bs4 in _bsStack3)
                                    {
                                        bs = _bs4;
                                        // Each yielded value carries the bindings of all five
                                        // properties for one combination of alternatives.
                                        yield return bs;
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
