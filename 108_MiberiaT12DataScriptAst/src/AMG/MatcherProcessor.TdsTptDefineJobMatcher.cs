/*
 * Matches a TdsTptDefineJob node property by property against six sub-matchers: the optional
 * SetJobVariableSeq, UsingCharacter, JobName and Description, the SchemaOperatorSeq sequence, and
 * the two-way ApplyOrStepSequence choice. Match checks them in that order, folds each success into
 * one result with Combine and stops at the first failure. MultiMatchCompound walks the same order
 * as nested loops, feeding every result of one property into the next, so each yielded result is
 * one full combination of alternatives. GenerateMatchinePattern renders the same six parts in the
 * same order as text joined by &.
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
        public class TdsTptDefineJobMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// For each OptionMatcher, Specified has to agree with whether the node's property has
            /// a value, as the checks below require; its inner Matcher is used only when both sides
            /// are present.
            /// </summary>
            private OptionMatcher SetJobVariableSeqPropMatcher;
            
            private OptionMatcher UsingCharacterPropMatcher;
            
            private OptionMatcher JobNamePropMatcher;
            
            private OptionMatcher DescriptionPropMatcher;
            
            /// <summary>
            /// Matched against the node's SchemaOperatorSeq starting from index 0.
            /// </summary>
            private ISeqMatcher<TdsTptSchemaOrOperator> SchemaOperatorSeqPropMatcher;
            
            /// <summary>
            /// Kind names which of the two alternatives the pattern expects; a single inner Matcher
            /// serves whichever one it is.
            /// </summary>
            private ChoiceMatcher ApplyOrStepSequencePropMatcher;
            
            /// <summary>
            /// Stores the six sub-matchers as given; the parameter order is the order in which both
            /// match methods test the properties.
            /// </summary>
            public TdsTptDefineJobMatcher(OptionMatcher SetJobVariableSeqPropMatcher, OptionMatcher UsingCharacterPropMatcher, OptionMatcher JobNamePropMatcher, OptionMatcher DescriptionPropMatcher, ISeqMatcher<TdsTptSchemaOrOperator> SchemaOperatorSeqPropMatcher, ChoiceMatcher ApplyOrStepSequencePropMatcher)
            {
                this.SetJobVariableSeqPropMatcher = SetJobVariableSeqPropMatcher;
                this.UsingCharacterPropMatcher = UsingCharacterPropMatcher;
                this.JobNamePropMatcher = JobNamePropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.SchemaOperatorSeqPropMatcher = SchemaOperatorSeqPropMatcher;
                this.ApplyOrStepSequencePropMatcher = ApplyOrStepSequencePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is TdsTptDefineJob))
                {
                    TdsTptDefineJob t = ((TdsTptDefineJob)(compound));
                    // Starts from an empty successful result; each passing property is merged into
                    // it with Combine.
                    IMatchResult bs = new MatchResult(true);
                    IMatchResult cm;
                    // Optional rule: if the property is present in the node and specified in the
                    // pattern, the inner matcher runs. If it is absent and unspecified, the step
                    // succeeds with nothing bound. Any other mix fails.
                    if (((t.SetJobVariableSeq.HasValue && this.SetJobVariableSeqPropMatcher.Specified)))
                    {
                        cm = this.SetJobVariableSeqPropMatcher.Matcher.MatchCompound(t.SetJobVariableSeq.Value);
                    }
                    else
                    {
                        if (((!t.SetJobVariableSeq.HasValue && !this.SetJobVariableSeqPropMatcher.Specified)))
                        {
                            cm = new MatchResult(true);
                        }
                        else
                        {
                            cm = MatchResult.Fail;
                        }
                    }
                    // The failing result is returned as is, dropping bindings gathered so far, and
                    // later properties are not examined.
                    if (!cm.Success)
                    {
                        return cm;
                    }
                    else
                    {
                        bs = bs.Combine(cm);
                    }
                    if (((t.UsingCharacter.HasValue && this.UsingCharacterPropMatcher.Specified)))
                    {
                        cm = this.UsingCharacterPropMatcher.Matcher.MatchCompound(t.UsingCharacter.Value);
                    }
                    else
                    {
                        if (((!t.UsingCharacter.HasValue && !this.UsingCharacterPropMatcher.Specified)))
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
                    // Example: a node that has a JobName, checked against a pattern whose JobName
                    // option is not specified, reaches the Fail branch and the match ends here.
                    if (((t.JobName.HasValue && this.JobNamePropMatcher.Specified)))
                    {
                        cm = this.JobNamePropMatcher.Matcher.MatchCompound(t.JobName.Value);
                    }
                    else
                    {
                        if (((!t.JobName.HasValue && !this.JobNamePropMatcher.Specified)))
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
                    // The sequence is matched from element 0 of the node's list.
                    cm = this.SchemaOperatorSeqPropMatcher.Match(0, t.SchemaOperatorSeq);
                    // A sequence failure also returns at once, so ApplyOrStepSequence is never
                    // examined.
                    if (!cm.Success)
                    {
                        return cm;
                    }
                    else
                    {
                        bs = bs.Combine(cm);
                    }
                    // Choice rule: the node's Kind must equal the pattern's Kind. Kind 1 then
                    // matches Value1 and Kind 2 matches Value2, with the same inner matcher. Any
                    // other Kind fails even when both sides agree; for example, Kind 3 on both
                    // sides reaches the inner Fail branch.
                    if ((t.ApplyOrStepSequence.Kind == this.ApplyOrStepSequencePropMatcher.Kind))
                    {
                        if ((t.ApplyOrStepSequence.Kind == 1))
                        {
                            cm = this.ApplyOrStepSequencePropMatcher.Matcher.MatchCompound(t.ApplyOrStepSequence.Value1);
                        }
                        else
                        {
                            if ((t.ApplyOrStepSequence.Kind == 2))
                            {
                                cm = this.ApplyOrStepSequencePropMatcher.Matcher.MatchCompound(t.ApplyOrStepSequence.Value2);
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
                    // Reached only when all six properties passed; bs then holds the combination
                    // of all their results.
                    return bs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Lazy iterator: each level of nesting takes one result from the previous property and
            /// enumerates the next property's alternatives from it, so results come out depth
            /// first. A node of another type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is TdsTptDefineJob))
                {
                    TdsTptDefineJob t = ((TdsTptDefineJob)(compound));
                    System.Collections.Generic.IEnumerable<IMatchResult> _bsStack0;
                    // Same optional rule as in Match, but a mismatch ends the sequence with yield
                    // break instead of producing a failure result.
                    if (((t.SetJobVariableSeq.HasValue && this.SetJobVariableSeqPropMatcher.Specified)))
                    {
                        _bsStack0 = this.SetJobVariableSeqPropMatcher.Matcher.MultiMatchCompound(t.SetJobVariableSeq.Value, bs, ctxt);
                    }
                    else
                    {
                        // Since the both-present case was handled above, this holds exactly when
                        // only one side is present.
                        if (((t.SetJobVariableSeq.HasValue || this.SetJobVariableSeqPropMatcher.Specified)))
                        {
                            yield break;
                        }
                        else
                        {
                            // An absent, unspecified property adds no alternatives: the current
                            // state passes through as a one-element sequence.
                            _bsStack0 = MatchResult.SingleElementSequence(bs);
                        }
                    }
                    // Each alternative from the first optional property starts its own pass
                    // through the remaining five properties.
                    foreach (IMatchResult _bs in _bsStack0)
                    {
                        System.Collections.Generic.IEnumerable<IMatchResult> _bsStack1;
                        bs = _bs;
                        if (((t.UsingCharacter.HasValue && this.UsingCharacterPropMatcher.Specified)))
                        {
                            _bsStack1 = this.UsingCharacterPropMatcher.Matcher.MultiMatchCompound(t.UsingCharacter.Value, bs, ctxt);
                        }
                        else
                        {
                            if (((!t.UsingCharacter.HasValue && !this.UsingCharacterPropMatcher.Specified)))
                            {
                                _bsStack1 = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // Ending the whole enumeration here loses nothing. The test
                                // depends only on the node and the configured matchers, not on bs,
                                // so it would fail for every outer alternative too, and it fails
                                // before any result has been yielded.
                                yield break;
                            }
                        }
                        foreach (IMatchResult _bs1 in _bsStack1)
                        {
                            System.Collections.Generic.IEnumerable<IMatchResult> _bsStack2;
                            bs = _bs1;
                            if (((t.JobName.HasValue && this.JobNamePropMatcher.Specified)))
                            {
                                _bsStack2 = this.JobNamePropMatcher.Matcher.MultiMatchCompound(t.JobName.Value, bs, ctxt);
                            }
                            else
                            {
                                if (((!t.JobName.HasValue && !this.JobNamePropMatcher.Specified)))
                                {
                                    _bsStack2 = MatchResult.SingleElementSequence(bs);
                                }
                                else
                                {
                                    yield break;
                                }
                            }
                            foreach (IMatchResult _bs2 in _bsStack2)
                            {
                                System.Collections.Generic.IEnumerable<IMatchResult> _bsStack3;
                                bs = _bs2;
                                if (((t.Description.HasValue && this.DescriptionPropMatcher.Specified)))
                                {
                                    _bsStack3 = this.DescriptionPropMatcher.Matcher.MultiMatchCompound(t.Description.Value, bs, ctxt);
                                }
                                else
                                {
                                    if (((!t.Description.HasValue && !this.DescriptionPropMatcher.Specified)))
                                    {
                                        _bsStack3 = MatchResult.SingleElementSequence(bs);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                }
                                foreach (IMatchResult _bs3 in _bsStack3)
                                {
                                    bs = _bs3;
                                    // The sequence matcher may yield several results for one input
                                    // state; each is carried separately into the choice below.
                                    foreach (IMatchResult _bs4 in this.SchemaOperatorSeqPropMatcher.MultiMatch(0, t.SchemaOperatorSeq, bs, ctxt))
                                    {
                                        bs = _bs4;
                                        System.Collections.Generic.IEnumerable<IMatchResult> _bsStack4;
                                        // Choice rule as in Match; a Kind mismatch, or a Kind
                                        // other than 1 or 2, ends the enumeration.
                                        if ((t.ApplyOrStepSequence.Kind == this.ApplyOrStepSequencePropMatcher.Kind))
                                        {
                                            if ((t.ApplyOrStepSequence.Kind == 1))
                                            {
                                                _bsStack4 = this.ApplyOrStepSequencePropMatcher.Matcher.MultiMatchCompound(t.ApplyOrStepSequence.Value1, bs, ctxt);
                                            }
                                            else
                                            {
                                                if ((t.ApplyOrStepSequence.Kind == 2))
                                                {
                                                    _bsStack4 = this.ApplyOrStepSequencePropMatcher.Matcher.MultiMatchCompound(t.ApplyOrStepSequence.Value2, bs, ctxt);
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
                                        foreach (IMatchResult _bs5 in _bsStack4)
                                        {
                                            bs = _bs5;
                                            // Each result yielded here carries bindings from all
                                            // six properties.
                                            yield return bs;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// The output has the form (TdsTptDefineJob _: ((@`_.SetJobVariableSeq`
            /// :A)&amp;(@`_.UsingCharacter` :B)&amp;...&amp;(@`_.ApplyOrStepSequence` :F))), where
            /// each letter is the text its sub-matcher appends, in the same order the match methods
            /// test the properties.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTptDefineJob _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SetJobVariableSeq` :");
                this.SetJobVariableSeqPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UsingCharacter` :");
                this.UsingCharacterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.JobName` :");
                this.JobNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Description` :");
                this.DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SchemaOperatorSeq` :");
                this.SchemaOperatorSeqPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ApplyOrStepSequence` :");
                this.ApplyOrStepSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
