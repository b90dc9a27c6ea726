/*
 * Matches AST nodes for primary indexes and primary time indexes against per-property
 * sub-matchers, with one matcher class for each node type. Each Match checks the runtime type,
 * then visits the node's properties in a fixed order. It returns the first failing sub-result, or
 * else every sub-result folded together with Combine. Each MultiMatchCompound does the same walk
 * lazily, nesting one loop per property so that every alternative a sub-matcher yields becomes the
 * current result for the next property. GenerateMatchinePattern writes the same properties, in the
 * same order, as pattern text, so a property added to one of the three members belongs in all
 * three.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
    
    public partial class TdPrimaryAMPMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        
        /// <summary>
        /// Gives one result for a TdPrimaryAMP, checking Index, IndexName, IndexColumns and Comma
        /// in that order. Checking stops at the first failure, and that sub-matcher's own result is
        /// returned rather than a generic Fail, so the caller sees the failure as that matcher
        /// reported it.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            // Any other compound type falls through to the Fail at the end. A null compound also
            // fails the is test and takes that path.
            if ((compound is TdPrimaryAMP))
            {
                // The cast cannot throw, because the is test above has already passed.
                TdPrimaryAMP @object = ((TdPrimaryAMP)(compound));
                // The seed is an empty success. Each property result that passes is folded into it
                // with Combine, so the accumulated result is built only from successful parts.
                Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult localResult;
                // This presence rule repeats for every option matcher in this file. If the value
                // is present and the pattern specifies it, the inner matcher decides. If the value
                // is absent and the pattern leaves it unspecified, the check succeeds. Either
                // mismatch fails. For example, a node that has an Index checked against a pattern
                // that leaves Index unspecified lands in the Fail branch.
                if (((@object.Index.HasValue) 
                            && this.IndexPropMatcher.Specified))
                {
                    // Index is handed to MatchAtom, whereas IndexName below goes to MatchCompound.
                    // The inner matcher receives the unwrapped Value, not the optional wrapper.
                    localResult = this.IndexPropMatcher.Matcher.MatchAtom(@object.Index.Value);
                }
                else if ((!(@object.Index.HasValue) 
                            && (this.IndexPropMatcher.Specified == false)))
                {
                    // When both sides are absent the check counts as a match and contributes only
                    // an empty success.
                    localResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    // Presence on only one side is a mismatch, whatever the inner matcher would
                    // have said.
                    localResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                // The early return means later properties are never examined once one of them
                // fails.
                if ((localResult.Success == false))
                {
                    return localResult;
                }
                result = result.Combine(localResult);
                // IndexName follows the same presence rule as Index, with the value treated as a
                // compound.
                if (((@object.IndexName.HasValue) 
                            && this.IndexNamePropMatcher.Specified))
                {
                    localResult = this.IndexNamePropMatcher.Matcher.MatchCompound(@object.IndexName.Value);
                }
                else if ((!(@object.IndexName.HasValue) 
                            && (this.IndexNamePropMatcher.Specified == false)))
                {
                    localResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    localResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if ((localResult.Success == false))
                {
                    return localResult;
                }
                result = result.Combine(localResult);
                // IndexColumns is required, so there is no presence check. Its matcher is applied
                // to the value directly, and any judgement about that value belongs to the
                // matcher.
                localResult = this.IndexColumnsPropMatcher.MatchCompound(@object.IndexColumns);
                if ((localResult.Success == false))
                {
                    return localResult;
                }
                result = result.Combine(localResult);
                // Comma is the last optional property, checked as an atom under the same presence
                // rule.
                if (((@object.Comma.HasValue) 
                            && this.CommaPropMatcher.Specified))
                {
                    localResult = this.CommaPropMatcher.Matcher.MatchAtom(@object.Comma.Value);
                }
                else if ((!(@object.Comma.HasValue) 
                            && (this.CommaPropMatcher.Specified == false)))
                {
                    localResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    localResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if ((localResult.Success == false))
                {
                    return localResult;
                }
                result = result.Combine(localResult);
                // This is reached only when all four checks have passed, and the value carries
                // every sub-result combined.
                return result;
            }
            // This is reached only when the compound is not a TdPrimaryAMP.
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        
        /// <summary>
        /// Enumerates every way the node can match, starting from currBs, the result the caller has
        /// accumulated so far. Each property matcher may yield several alternatives. The nested
        /// loops take each alternative as the new current result before matching the next property,
        /// so the output is every combination of alternatives in property order. Nothing runs until
        /// the sequence is enumerated, and a compound of another type yields an empty sequence.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            // The current partial result is carried down the nesting. Each loop overwrites it with
            // its own iteration value before the next property uses it, so each branch continues
            // from its own alternative.
            Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
            if ((compound is TdPrimaryAMP))
            {
                TdPrimaryAMP @object = ((TdPrimaryAMP)(compound));
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> localResults;
                // The presence rule is the same as in Match, except that a success where both
                // sides are absent passes the incoming result through unchanged. For example, with
                // Index absent and unspecified, localResults is a one-element sequence holding
                // currBs.
                if (((@object.Index.HasValue) 
                            && this.IndexPropMatcher.Specified))
                {
                    localResults = this.IndexPropMatcher.Matcher.MultiMatchAtom(@object.Index.Value, result, ctxt);
                }
                else if (!(@object.Index.HasValue) 
                            && (this.IndexPropMatcher.Specified == false))
                {
                    // Wrapping the result in a one-element sequence lets the loop below handle
                    // this case the same way as a matcher's alternatives.
                    localResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                }
                else
                {
                    // The mismatch depends only on the node and the pattern, not on any
                    // alternative. Ending here therefore yields nothing at all, which corresponds
                    // to Fail in Match.
                    yield break;
                }
                // Each Index alternative starts its own branch through the remaining properties.
                foreach (Zenletia.Common.Tools.Matching.IMatchResult iterator in localResults)
                {
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> localResults1;
                    // From here on the branch builds on this Index alternative rather than on
                    // currBs.
                    result = iterator;
                    if (((@object.IndexName.HasValue) 
                                && this.IndexNamePropMatcher.Specified))
                    {
                        localResults1 = this.IndexNamePropMatcher.Matcher.MultiMatchCompound(@object.IndexName.Value, result, ctxt);
                    }
                    else if (!(@object.IndexName.HasValue) 
                                && (this.IndexNamePropMatcher.Specified == false))
                    {
                        localResults1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                    }
                    else
                    {
                        // This break leaves the outer loop, and because nothing follows that loop
                        // the enumeration ends, with the same effect as the yield break used
                        // elsewhere. It is reached on the first pass, before anything has been
                        // yielded.
                        break;
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult iterator1 in localResults1)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> localResults2;
                        result = iterator1;
                        // IndexColumns has no presence check, so its matcher's alternatives are
                        // iterated directly. If that matcher yields none, this branch contributes
                        // nothing.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult iterator2 in this.IndexColumnsPropMatcher.MultiMatchCompound(@object.IndexColumns, result, ctxt))
                        {
                            result = iterator2;
                            if (((@object.Comma.HasValue) 
                                        && this.CommaPropMatcher.Specified))
                            {
                                localResults2 = this.CommaPropMatcher.Matcher.MultiMatchAtom(@object.Comma.Value, result, ctxt);
                            }
                            else if (!(@object.Comma.HasValue) 
                                        && (this.CommaPropMatcher.Specified == false))
                            {
                                localResults2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                            }
                            else
                            {
                                // This check also depends only on the node and the pattern, so it
                                // fires on the first pass, before any result is yielded, and the
                                // sequence stays empty.
                                yield break;
                            }
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult iterator3 in localResults2)
                            {
                                result = iterator3;
                                // Each yielded value is one complete combination covering all four
                                // properties. For example, two Index alternatives and one
                                // alternative for each other property give two results, in the
                                // order of the Index alternatives.
                                yield return result;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Writes this matcher as pattern text: "(TdPrimaryAMP _: ((@`_.Index`
        /// :P1)&amp;(@`_.IndexName` :P2)&amp;(@`_.IndexColumns` :P3)&amp;(@`_.Comma` :P4)))". Each
        /// P is the text that the matching property matcher appends to the same builder. The
        /// property order matches Match and MultiMatchCompound.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdPrimaryAMP _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Index` :");
            this.IndexPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.IndexName` :");
            this.IndexNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.IndexColumns` :");
            this.IndexColumnsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Comma` :");
            this.CommaPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches a TdPrimaryIndex. It has the same shape as the TdPrimaryAMP matcher, with an
    /// optional Unique property in the first position where that matcher has Index. Its four
    /// property matchers are fields set once by the constructor.
    /// </summary>
    public class TdPrimaryIndexMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        
        /// <summary>
        /// Option matcher for Unique. Its Specified flag says whether the pattern expects a Unique
        /// value at all, and its inner Matcher is applied to the value as an atom.
        /// </summary>
        private Zenletia.Common.Tools.Matching.OptionMatcher UniquePropMatcher;
        
        /// <summary>
        /// Option matcher for IndexName, applied through MatchCompound and MultiMatchCompound.
        /// </summary>
        private Zenletia.Common.Tools.Matching.OptionMatcher IndexNamePropMatcher;
        
        /// <summary>
        /// Plain matcher for IndexColumns. Unlike the option matchers beside it, it has no
        /// Specified gate and is always applied.
        /// </summary>
        private Zenletia.Common.Tools.Matching.IMatcher IndexColumnsPropMatcher;
        
        /// <summary>
        /// Option matcher for Comma, applied to the value as an atom.
        /// </summary>
        private Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher;
        
        /// <summary>
        /// Stores the matchers as given, without checking them. They are used only later, by Match,
        /// MultiMatchCompound and GenerateMatchinePattern.
        /// </summary>
        public TdPrimaryIndexMatcher(Zenletia.Common.Tools.Matching.OptionMatcher UniquePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IndexNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher IndexColumnsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher)
        {
            this.UniquePropMatcher = UniquePropMatcher;
            this.IndexNamePropMatcher = IndexNamePropMatcher;
            this.IndexColumnsPropMatcher = IndexColumnsPropMatcher;
            this.CommaPropMatcher = CommaPropMatcher;
        }
        
        /// <summary>
        /// Checks Unique, IndexName, IndexColumns and Comma in that order. It returns the first
        /// failing sub-result, or all sub-results combined, or Fail for another compound type.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if ((compound is TdPrimaryIndex))
            {
                TdPrimaryIndex @object = ((TdPrimaryIndex)(compound));
                Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult localResult;
                // A node without Unique, checked against a pattern that specifies Unique, fails
                // here before IndexName is looked at.
                if (((@object.Unique.HasValue) 
                            && this.UniquePropMatcher.Specified))
                {
                    localResult = this.UniquePropMatcher.Matcher.MatchAtom(@object.Unique.Value);
                }
                else if ((!(@object.Unique.HasValue) 
                            && (this.UniquePropMatcher.Specified == false)))
                {
                    localResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    localResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if ((localResult.Success == false))
                {
                    return localResult;
                }
                result = result.Combine(localResult);
                if (((@object.IndexName.HasValue) 
                            && this.IndexNamePropMatcher.Specified))
                {
                    localResult = this.IndexNamePropMatcher.Matcher.MatchCompound(@object.IndexName.Value);
                }
                else if ((!(@object.IndexName.HasValue) 
                            && (this.IndexNamePropMatcher.Specified == false)))
                {
                    localResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    localResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if ((localResult.Success == false))
                {
                    return localResult;
                }
                result = result.Combine(localResult);
                // This required property is matched directly, and its failure ends Match just as
                // the optional ones do.
                localResult = this.IndexColumnsPropMatcher.MatchCompound(@object.IndexColumns);
                if ((localResult.Success == false))
                {
                    return localResult;
                }
                result = result.Combine(localResult);
                if (((@object.Comma.HasValue) 
                            && this.CommaPropMatcher.Specified))
                {
                    localResult = this.CommaPropMatcher.Matcher.MatchAtom(@object.Comma.Value);
                }
                else if ((!(@object.Comma.HasValue) 
                            && (this.CommaPropMatcher.Specified == false)))
                {
                    localResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    localResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if ((localResult.Success == false))
                {
                    return localResult;
                }
                result = result.Combine(localResult);
                return result;
            }
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        
        /// <summary>
        /// Lazy counterpart of Match. Each property's alternatives are nested in the same order,
        /// starting from currBs, and every full combination is yielded.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
            if ((compound is TdPrimaryIndex))
            {
                TdPrimaryIndex @object = ((TdPrimaryIndex)(compound));
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> localResults;
                if (((@object.Unique.HasValue) 
                            && this.UniquePropMatcher.Specified))
                {
                    localResults = this.UniquePropMatcher.Matcher.MultiMatchAtom(@object.Unique.Value, result, ctxt);
                }
                else if (!(@object.Unique.HasValue) 
                            && (this.UniquePropMatcher.Specified == false))
                {
                    localResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                }
                else
                {
                    // A presence mismatch on Unique yields an empty sequence.
                    yield break;
                }
                foreach (Zenletia.Common.Tools.Matching.IMatchResult iterator in localResults)
                {
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> localResults1;
                    result = iterator;
                    if (((@object.IndexName.HasValue) 
                                && this.IndexNamePropMatcher.Specified))
                    {
                        localResults1 = this.IndexNamePropMatcher.Matcher.MultiMatchCompound(@object.IndexName.Value, result, ctxt);
                    }
                    else if (!(@object.IndexName.HasValue) 
                                && (this.IndexNamePropMatcher.Specified == false))
                    {
                        localResults1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                    }
                    else
                    {
                        // Reached on the first pass of the outer loop, this leaves that loop, so
                        // the sequence ends empty, as it would with yield break.
                        break;
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult iterator1 in localResults1)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> localResults2;
                        result = iterator1;
                        // The alternatives for IndexColumns come straight from its matcher,
                        // threaded on from the current IndexName result.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult iterator2 in this.IndexColumnsPropMatcher.MultiMatchCompound(@object.IndexColumns, result, ctxt))
                        {
                            result = iterator2;
                            if (((@object.Comma.HasValue) 
                                        && this.CommaPropMatcher.Specified))
                            {
                                localResults2 = this.CommaPropMatcher.Matcher.MultiMatchAtom(@object.Comma.Value, result, ctxt);
                            }
                            else if (!(@object.Comma.HasValue) 
                                        && (this.CommaPropMatcher.Specified == false))
                            {
                                localResults2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult iterator3 in localResults2)
                            {
                                result = iterator3;
                                yield return result;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Emits "(TdPrimaryIndex _: ((@`_.Unique` :P1)&amp;(@`_.IndexName`
        /// :P2)&amp;(@`_.IndexColumns` :P3)&amp;(@`_.Comma` :P4)))", where each P is written by its
        /// property matcher.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdPrimaryIndex _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Unique` :");
            this.UniquePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.IndexName` :");
            this.IndexNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.IndexColumns` :");
            this.IndexColumnsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Comma` :");
            this.CommaPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches a TdPrimaryTimeIndex. It checks an optional Name, then hands the Options list to a
    /// sequence matcher instead of a single-value matcher.
    /// </summary>
    public class TdPrimaryTimeIndexMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        
        /// <summary>
        /// Option matcher for Name, which is matched as a compound.
        /// </summary>
        private Zenletia.Common.Tools.Matching.OptionMatcher NamePropMatcher;
        
        /// <summary>
        /// Sequence matcher over the Options elements, typed to ITdOptionPrimaryTimeIndex. It is
        /// called with a start position and the list, not with a single value.
        /// </summary>
        private Zenletia.Common.Tools.Matching.ISeqMatcher<ITdOptionPrimaryTimeIndex> OptionsPropMatcher;
        
        /// <summary>
        /// Stores both matchers unchanged.
        /// </summary>
        public TdPrimaryTimeIndexMatcher(Zenletia.Common.Tools.Matching.OptionMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<ITdOptionPrimaryTimeIndex> OptionsPropMatcher)
        {
            this.NamePropMatcher = NamePropMatcher;
            this.OptionsPropMatcher = OptionsPropMatcher;
        }
        
        /// <summary>
        /// Checks Name first, then the Options sequence. The first failing result is returned as it
        /// is.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if ((compound is TdPrimaryTimeIndex))
            {
                TdPrimaryTimeIndex @object = ((TdPrimaryTimeIndex)(compound));
                Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult localResult;
                if (((@object.Name.HasValue) 
                            && this.NamePropMatcher.Specified))
                {
                    localResult = this.NamePropMatcher.Matcher.MatchCompound(@object.Name.Value);
                }
                else if ((!(@object.Name.HasValue) 
                            && (this.NamePropMatcher.Specified == false)))
                {
                    localResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    localResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if ((localResult.Success == false))
                {
                    return localResult;
                }
                result = result.Combine(localResult);
                // The sequence matcher is started at position 0 of Options. How much of the list
                // it must consume is decided inside that matcher.
                localResult = this.OptionsPropMatcher.Match(0, @object.Options);
                if ((localResult.Success == false))
                {
                    return localResult;
                }
                result = result.Combine(localResult);
                return result;
            }
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        
        /// <summary>
        /// For each Name alternative, yields every alternative the sequence matcher gives for
        /// Options starting at position 0. A Name mismatch, or a compound of another type, yields
        /// nothing.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
            if ((compound is TdPrimaryTimeIndex))
            {
                TdPrimaryTimeIndex @object = ((TdPrimaryTimeIndex)(compound));
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> localResults;
                if (((@object.Name.HasValue) 
                            && this.NamePropMatcher.Specified))
                {
                    localResults = this.NamePropMatcher.Matcher.MultiMatchCompound(@object.Name.Value, result, ctxt);
                }
                else if (!(@object.Name.HasValue) 
                            && (this.NamePropMatcher.Specified == false))
                {
                    // When Name is absent on both sides, the incoming result continues unchanged
                    // into the Options matching.
                    localResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                }
                else
                {
                    // A Name mismatch ends the sequence before Options is looked at.
                    yield break;
                }
                foreach (Zenletia.Common.Tools.Matching.IMatchResult iterator in localResults)
                {
                    result = iterator;
                    // Options has no presence check. The sequence matcher's own MultiMatch
                    // supplies the alternatives, each one threaded on from the current Name
                    // result.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult iterator1 in this.OptionsPropMatcher.MultiMatch(0, @object.Options, result, ctxt))
                    {
                        result = iterator1;
                        yield return result;
                    }
                }
            }
        }
        
        /// <summary>
        /// Emits "(TdPrimaryTimeIndex _: ((@`_.Name` :P1)&amp;(@`_.Options` :P2)))", where P2 is
        /// the text written by the sequence matcher.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdPrimaryTimeIndex _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            this.NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Options` :");
            this.OptionsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches a TdTimeBucketPrimaryTimeIndex, whose single property, Precision, is required.
    /// </summary>
    public class TdTimeBucketPrimaryTimeIndexMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        
        /// <summary>
        /// Applied to Precision as a compound, with no presence gate.
        /// </summary>
        private Zenletia.Common.Tools.Matching.IMatcher PrecisionPropMatcher;
        
        public TdTimeBucketPrimaryTimeIndexMatcher(Zenletia.Common.Tools.Matching.IMatcher PrecisionPropMatcher)
        {
            this.PrecisionPropMatcher = PrecisionPropMatcher;
        }
        
        /// <summary>
        /// After the type check, the outcome is either the Precision result combined into an empty
        /// success or, on failure, the Precision result itself.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if ((compound is TdTimeBucketPrimaryTimeIndex))
            {
                TdTimeBucketPrimaryTimeIndex @object = ((TdTimeBucketPrimaryTimeIndex)(compound));
                Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult localResult;
                localResult = this.PrecisionPropMatcher.MatchCompound(@object.Precision);
                if ((localResult.Success == false))
                {
                    return localResult;
                }
                result = result.Combine(localResult);
                return result;
            }
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        
        /// <summary>
        /// Passes every Precision alternative straight through. Each one is a complete match of
        /// this node, because there is no other property to combine with.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
            if ((compound is TdTimeBucketPrimaryTimeIndex))
            {
                TdTimeBucketPrimaryTimeIndex @object = ((TdTimeBucketPrimaryTimeIndex)(compound));
                foreach (Zenletia.Common.Tools.Matching.IMatchResult iterator in this.PrecisionPropMatcher.MultiMatchCompound(@object.Precision, result, ctxt))
                {
                    result = iterator;
                    yield return result;
                }
            }
        }
        
        /// <summary>
        /// Emits "(TdTimeBucketPrimaryTimeIndex _: ((@`_.Precision` :P)))", where P is written by
        /// the Precision matcher.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdTimeBucketPrimaryTimeIndex _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Precision` :");
            this.PrecisionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches a TdTimeCodePrimaryTimeIndex, whose single property, TimePrecision, is required.
    /// </summary>
    public class TdTimeCodePrimaryTimeIndexMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        
        /// <summary>
        /// Applied to TimePrecision as a compound, with no presence gate.
        /// </summary>
        private Zenletia.Common.Tools.Matching.IMatcher TimePrecisionPropMatcher;
        
        public TdTimeCodePrimaryTimeIndexMatcher(Zenletia.Common.Tools.Matching.IMatcher TimePrecisionPropMatcher)
        {
            this.TimePrecisionPropMatcher = TimePrecisionPropMatcher;
        }
        
        /// <summary>
        /// After the type check, the outcome is either the TimePrecision result combined into an
        /// empty success or, on failure, that result itself.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if ((compound is TdTimeCodePrimaryTimeIndex))
            {
                TdTimeCodePrimaryTimeIndex @object = ((TdTimeCodePrimaryTimeIndex)(compound));
                Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult localResult;
                localResult = this.TimePrecisionPropMatcher.MatchCompound(@object.TimePrecision);
                if ((localResult.Success == false))
                {
                    return localResult;
                }
                result = result.Combine(localResult);
                return result;
            }
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        
        /// <summary>
        /// Yields each TimePrecision alternative as a full match of the node, or nothing for
        /// another compound type.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
            if ((compound is TdTimeCodePrimaryTimeIndex))
            {
                TdTimeCodePrimaryTimeIndex @object = ((TdTimeCodePrimaryTimeIndex)(compound));
                foreach (Zenletia.Common.Tools.Matching.IMatchResult iterator in this.TimePrecisionPropMatcher.MultiMatchCompound(@object.TimePrecision, result, ctxt))
                {
                    result = iterator;
                    yield return result;
                }
            }
        }
        
        /// <summary>
        /// Emits "(TdTimeCodePrimaryTimeIndex _: ((@`_.TimePrecision` :P)))".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdTimeCodePrimaryTimeIndex _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.TimePrecision` :");
            this.TimePrecisionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches a TdTimeSeriesPrimaryTimeIndex. It checks a required Keyword atom, followed by
    /// optional Lpar, SeqMaximum and Rpar.
    /// </summary>
    public class TdTimeSeriesPrimaryTimeIndexMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        
        /// <summary>
        /// Required matcher for Keyword, applied as an atom and always consulted first.
        /// </summary>
        private Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;
        
        /// <summary>
        /// Option matcher for Lpar, applied as an atom.
        /// </summary>
        private Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher;
        
        /// <summary>
        /// Option matcher for SeqMaximum, applied as a compound.
        /// </summary>
        private Zenletia.Common.Tools.Matching.OptionMatcher SeqMaximumPropMatcher;
        
        /// <summary>
        /// Option matcher for Rpar, applied as an atom.
        /// </summary>
        private Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher;
        
        
        /// <summary>
        /// Stores the four matchers unchanged.
        /// </summary>
        public TdTimeSeriesPrimaryTimeIndexMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SeqMaximumPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher)
        {
            this.KeywordPropMatcher = KeywordPropMatcher;
            this.LparPropMatcher = LparPropMatcher;
            this.SeqMaximumPropMatcher = SeqMaximumPropMatcher;
            this.RparPropMatcher = RparPropMatcher;
        }
        
        /// <summary>
        /// Checks Keyword, Lpar, SeqMaximum and Rpar in that order, gating each optional property
        /// separately. For example, a node with Lpar and Rpar but no SeqMaximum, checked against a
        /// pattern that specifies all three, passes Lpar and fails at SeqMaximum.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if ((compound is TdTimeSeriesPrimaryTimeIndex))
            {
                TdTimeSeriesPrimaryTimeIndex @object = ((TdTimeSeriesPrimaryTimeIndex)(compound));
                Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult localResult;
                // Keyword has no presence check. A failure here returns before any optional
                // property is looked at.
                localResult = this.KeywordPropMatcher.MatchAtom(@object.Keyword);
                if ((localResult.Success == false))
                {
                    return localResult;
                }
                result = result.Combine(localResult);
                // Lpar and Rpar are gated independently of each other, so the presence of one says
                // nothing about the presence of the other.
                if (((@object.Lpar.HasValue) 
                            && this.LparPropMatcher.Specified))
                {
                    localResult = this.LparPropMatcher.Matcher.MatchAtom(@object.Lpar.Value);
                }
                else if ((!(@object.Lpar.HasValue) 
                            && (this.LparPropMatcher.Specified == false)))
                {
                    localResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    localResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if ((localResult.Success == false))
                {
                    return localResult;
                }
                result = result.Combine(localResult);
                // SeqMaximum goes through MatchCompound, whereas the parentheses on either side go
                // through MatchAtom.
                if (((@object.SeqMaximum.HasValue) 
                            && this.SeqMaximumPropMatcher.Specified))
                {
                    localResult = this.SeqMaximumPropMatcher.Matcher.MatchCompound(@object.SeqMaximum.Value);
                }
                else if ((!(@object.SeqMaximum.HasValue) 
                            && (this.SeqMaximumPropMatcher.Specified == false)))
                {
                    localResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    localResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if ((localResult.Success == false))
                {
                    return localResult;
                }
                result = result.Combine(localResult);
                if (((@object.Rpar.HasValue) 
                            && this.RparPropMatcher.Specified))
                {
                    localResult = this.RparPropMatcher.Matcher.MatchAtom(@object.Rpar.Value);
                }
                else if ((!(@object.Rpar.HasValue) 
                            && (this.RparPropMatcher.Specified == false)))
                {
                    localResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    localResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if ((localResult.Success == false))
                {
                    return localResult;
                }
                result = result.Combine(localResult);
                return result;
            }
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        
        /// <summary>
        /// The outer loop runs over Keyword alternatives, with Lpar, SeqMaximum and Rpar nested
        /// inside it in that order. Every full combination is yielded, starting from currBs.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
            if ((compound is TdTimeSeriesPrimaryTimeIndex))
            {
                TdTimeSeriesPrimaryTimeIndex @object = ((TdTimeSeriesPrimaryTimeIndex)(compound));
                // If Keyword yields no alternative, the loop body never runs and the sequence is
                // empty.
                foreach (Zenletia.Common.Tools.Matching.IMatchResult iterator in this.KeywordPropMatcher.MultiMatchAtom(@object.Keyword, result, ctxt))
                {
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> localResults;
                    result = iterator;
                    if (((@object.Lpar.HasValue) 
                                && this.LparPropMatcher.Specified))
                    {
                        localResults = this.LparPropMatcher.Matcher.MultiMatchAtom(@object.Lpar.Value, result, ctxt);
                    }
                    else if (!(@object.Lpar.HasValue) 
                                && (this.LparPropMatcher.Specified == false))
                    {
                        localResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                    }
                    else
                    {
                        // On the first pass, this break ends the Keyword loop and with it the
                        // enumeration.
                        break;
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult iterator1 in localResults)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> localResults1;
                        result = iterator1;
                        if (((@object.SeqMaximum.HasValue) 
                                    && this.SeqMaximumPropMatcher.Specified))
                        {
                            localResults1 = this.SeqMaximumPropMatcher.Matcher.MultiMatchCompound(@object.SeqMaximum.Value, result, ctxt);
                        }
                        else if (!(@object.SeqMaximum.HasValue) 
                                    && (this.SeqMaximumPropMatcher.Specified == false))
                        {
                            localResults1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // Fires on the first pass as well, before any yield, so the sequence
                            // stays empty.
                            yield break;
                        }
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult iterator2 in localResults1)
                        {
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> localResults2;
                            result = iterator2;
                            if (((@object.Rpar.HasValue) 
                                        && this.RparPropMatcher.Specified))
                            {
                                localResults2 = this.RparPropMatcher.Matcher.MultiMatchAtom(@object.Rpar.Value, result, ctxt);
                            }
                            else if (!(@object.Rpar.HasValue) 
                                        && (this.RparPropMatcher.Specified == false))
                            {
                                localResults2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                            }
                            else
                            {
                                // Reached before anything has been yielded, because the Rpar check
                                // does not depend on the current alternative.
                                yield break;
                            }
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult iterator3 in localResults2)
                            {
                                result = iterator3;
                                yield return result;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Emits "(TdTimeSeriesPrimaryTimeIndex _: ((@`_.Keyword` :P1)&amp;(@`_.Lpar`
        /// :P2)&amp;(@`_.SeqMaximum` :P3)&amp;(@`_.Rpar` :P4)))", where each P is written by its
        /// property matcher.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdTimeSeriesPrimaryTimeIndex _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Keyword` :");
            this.KeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Lpar` :");
            this.LparPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.SeqMaximum` :");
            this.SeqMaximumPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Rpar` :");
            this.RparPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    public partial class TdTimeZeroDatePrimaryTimeIndexMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        
        /// <summary>
        /// Set once by the constructor below and private to this matcher, like the other property
        /// matcher fields in this file.
        /// </summary>
        private Zenletia.Common.Tools.Matching.IMatcher DateLiteralPropMatcher;
        
        /// <summary>
        /// Stores the given matcher as it is, without checking it.
        /// </summary>
        public TdTimeZeroDatePrimaryTimeIndexMatcher(Zenletia.Common.Tools.Matching.IMatcher DateLiteralPropMatcher)
        {
            this.DateLiteralPropMatcher = DateLiteralPropMatcher;
        }
    }
}
