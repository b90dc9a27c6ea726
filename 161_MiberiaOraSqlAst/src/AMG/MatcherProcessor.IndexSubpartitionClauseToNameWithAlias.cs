/*
 * Matches syntax-tree nodes for several index and name clauses against per-property sub-matchers,
 * and renders each matcher as a textual pattern. Each Match checks the node's runtime type, then
 * tests its properties in declaration order. It folds every success into an accumulator that
 * starts as a plain success, and returns the first failing result at once. Each MultiMatchCompound
 * walks the same properties lazily, using nested loops so that every result one property yields
 * becomes the starting state for the next property, and it yields each full combination. Optional
 * properties match only when the node's value presence agrees with the matcher's Specified flag,
 * and choice properties only when the node's Kind equals the matcher's Kind.
 */
#nullable enable
using Zenletia.Common.Tools.Matching;

using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraIndexCompressionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields nothing when the compound is not an OraIndexCompression or its Compression
            /// kind differs from CompressionPropMatcher.Kind. Otherwise it forwards Value1 for kind
            /// 1 or Value2 for kind 2, each time starting from the caller's currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult idx = currBs;
                if (compound is OraIndexCompression)
                {
                    OraIndexCompression c = (OraIndexCompression)compound;
                    // The kind check happens before any branch is chosen. For example, a node
                    // holding kind 2 against a matcher expecting kind 1 ends the sequence without
                    // calling the sub-matcher at all.
                    if (c.Compression.Kind == CompressionPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> tmp;
                        if (c.Compression.Kind == 1)
                        {
                            tmp = CompressionPropMatcher.Matcher.MultiMatchCompound(c.Compression.Value1, idx, ctxt);
                        }
                        else if (c.Compression.Kind == 2)
                        {
                            tmp = CompressionPropMatcher.Matcher.MultiMatchCompound(c.Compression.Value2, idx, ctxt);
                        }
                        else
                        {
                            // A kind that agrees on both sides but is neither 1 nor 2 has no value
                            // to forward, so the sequence ends empty.
                            yield break;
                        }
                        // Each result from the sub-matcher is passed through unchanged and in
                        // order. Because this is an iterator, a caller that stops after the first
                        // result never forces the rest to be computed.
                        foreach (var item in tmp)
                        {
                            idx = item;
                            yield return idx;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes "(OraIndexCompression _: ((@`_.Compression` :" followed by the choice
            /// matcher's own pattern and then ")))". The single property needs no ampersand
            /// separator.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraIndexCompression");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Compression`");
                builder.Append(" ");
                builder.Append(":");
                CompressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OraIndexSubpartitionClause by its one two-way choice property,
        /// StoreInOrPartitionSequence. The constructor stores the choice matcher in a field, and
        /// every method reads it from there.
        /// </summary>
        public class OraIndexSubpartitionClauseMatcher : BaseTypeMatcher
        {
            private ChoiceMatcher StoreInOrPartitionSequencePropMatcher;
            public OraIndexSubpartitionClauseMatcher(ChoiceMatcher StoreInOrPartitionSequencePropMatcher)
            {
                this.StoreInOrPartitionSequencePropMatcher = StoreInOrPartitionSequencePropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail when the compound is another type. Otherwise it returns a
            /// success combined with the selected branch's result, or the failing branch result
            /// itself.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is OraIndexSubpartitionClause)
                {
                    IMatchResult tmp;
                    OraIndexSubpartitionClause c = (OraIndexSubpartitionClause)compound;
                    // The accumulator starts as a bare success, so the final result carries
                    // whatever the branch match contributes through Combine.
                    bs = new MatchResult(true);
                    // Both sides must name the same alternative. Even a shared kind such as 3
                    // still fails, because only kinds 1 and 2 map to a stored value.
                    if (c.StoreInOrPartitionSequence.Kind == StoreInOrPartitionSequencePropMatcher.Kind)
                    {
                        if (c.StoreInOrPartitionSequence.Kind == 1)
                        {
                            tmp = StoreInOrPartitionSequencePropMatcher.Matcher.MatchCompound(c.StoreInOrPartitionSequence.Value1);
                        }
                        else if (c.StoreInOrPartitionSequence.Kind == 2)
                        {
                            tmp = StoreInOrPartitionSequencePropMatcher.Matcher.MatchCompound(c.StoreInOrPartitionSequence.Value2);
                        }
                        else
                        {
                            tmp = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        tmp = MatchResult.Fail;
                    }
                    // The failing result is returned as is rather than the accumulator, so callers
                    // see the sub-matcher's own failure result instead of MatchResult.Fail.
                    if (!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
            /// <summary>
            /// Lazy form of Match. It yields the chosen branch's results threaded from currBs, and
            /// yields nothing on a type mismatch, a kind mismatch or a kind other than 1 or 2.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult idx = currBs;
                if (compound is OraIndexSubpartitionClause)
                {
                    OraIndexSubpartitionClause c = (OraIndexSubpartitionClause)compound;
                    // Unlike Match, a mismatch here produces an empty sequence rather than a
                    // failure result. An empty sequence is how the multi-match path reports that
                    // no match exists.
                    if (c.StoreInOrPartitionSequence.Kind == StoreInOrPartitionSequencePropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> tmp;
                        if (c.StoreInOrPartitionSequence.Kind == 1)
                        {
                            tmp = StoreInOrPartitionSequencePropMatcher.Matcher.MultiMatchCompound(c.StoreInOrPartitionSequence.Value1, idx, ctxt);
                        }
                        else if (c.StoreInOrPartitionSequence.Kind == 2)
                        {
                            tmp = StoreInOrPartitionSequencePropMatcher.Matcher.MultiMatchCompound(c.StoreInOrPartitionSequence.Value2, idx, ctxt);
                        }
                        else
                        {
                            yield break;
                        }
                        foreach (var item in tmp)
                        {
                            idx = item;
                            yield return idx;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces "(OraIndexSubpartitionClause _: ((@`_.StoreInOrPartitionSequence` :"
            /// followed by the choice matcher's pattern and then ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraIndexSubpartitionClause");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StoreInOrPartitionSequence`");
                builder.Append(" ");
                builder.Append(":");
                StoreInOrPartitionSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OraLocalDomainIndexClause through three optional properties: Lpar,
        /// PartitionODCIParametersSeq and Rpar. Each property gets its own option matcher, supplied
        /// once through the constructor.
        /// </summary>
        public class OraLocalDomainIndexClauseMatcher : BaseTypeMatcher
        {
            private OptionMatcher LparPropMatcher;
            private OptionMatcher PartitionODCIParametersSeqPropMatcher;
            private OptionMatcher RparPropMatcher;
            public OraLocalDomainIndexClauseMatcher(OptionMatcher LparPropMatcher, OptionMatcher PartitionODCIParametersSeqPropMatcher, OptionMatcher RparPropMatcher)
            {
                this.LparPropMatcher = LparPropMatcher;
                this.PartitionODCIParametersSeqPropMatcher = PartitionODCIParametersSeqPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }
            /// <summary>
            /// Checks Lpar, then PartitionODCIParametersSeq, then Rpar. It stops at the first
            /// failure, so later properties are never inspected once an earlier one fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is OraLocalDomainIndexClause)
                {
                    IMatchResult tmp;
                    OraLocalDomainIndexClause c = (OraLocalDomainIndexClause)compound;
                    bs = new MatchResult(true);
                    // A present value is tested only when the matcher is Specified. Lpar is handed
                    // to MatchAtom, while the middle property goes through MatchCompound.
                    if (c.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        tmp = LparPropMatcher.Matcher.MatchAtom(c.Lpar.Value);
                    }
                    else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        tmp = new MatchResult(true);
                    }
                    else
                    {
                        // Presence and specification disagree, for example a node carrying Lpar
                        // checked by a matcher whose Lpar is not Specified.
                        tmp = MatchResult.Fail;
                    }
                    if (!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                    if (c.PartitionODCIParametersSeq.HasValue && PartitionODCIParametersSeqPropMatcher.Specified)
                    {
                        tmp = PartitionODCIParametersSeqPropMatcher.Matcher.MatchCompound(c.PartitionODCIParametersSeq.Value);
                    }
                    else if (!c.PartitionODCIParametersSeq.HasValue && !PartitionODCIParametersSeqPropMatcher.Specified)
                    {
                        tmp = new MatchResult(true);
                    }
                    else
                    {
                        tmp = MatchResult.Fail;
                    }
                    if (!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                    if (c.Rpar.HasValue && RparPropMatcher.Specified)
                    {
                        tmp = RparPropMatcher.Matcher.MatchAtom(c.Rpar.Value);
                    }
                    else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                    {
                        tmp = new MatchResult(true);
                    }
                    else
                    {
                        tmp = MatchResult.Fail;
                    }
                    if (!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
            /// <summary>
            /// Produces every combination of property results. If Lpar yields 2 results, the middle
            /// property 3 per Lpar result and Rpar 1 each, then up to 6 results come out. Each of
            /// them carries the state built from all three properties.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult idx = currBs;
                if (compound is OraLocalDomainIndexClause)
                {
                    OraLocalDomainIndexClause c = (OraLocalDomainIndexClause)compound;
                    IEnumerable<IMatchResult> tmp;
                    if (c.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        tmp = LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, idx, ctxt);
                    }
                    else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        // Passing the current state through as a one-element sequence lets the
                        // nested loops run unchanged when the property is legitimately absent.
                        tmp = MatchResult.SingleElementSequence(idx);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (var item in tmp)
                    {
                        IEnumerable<IMatchResult> tmp1;
                        // The loop item is stored before the next property is tried, so each inner
                        // call starts from the state reached by this particular outer result.
                        idx = item;
                        if (c.PartitionODCIParametersSeq.HasValue && PartitionODCIParametersSeqPropMatcher.Specified)
                        {
                            tmp1 = PartitionODCIParametersSeqPropMatcher.Matcher.MultiMatchCompound(c.PartitionODCIParametersSeq.Value, idx, ctxt);
                        }
                        else if (!c.PartitionODCIParametersSeq.HasValue && !PartitionODCIParametersSeqPropMatcher.Specified)
                        {
                            tmp1 = MatchResult.SingleElementSequence(idx);
                        }
                        else
                        {
                            // Leaving the outer loop also ends the method, since nothing follows
                            // it, so a middle-property presence mismatch yields nothing. The
                            // condition does not depend on the loop item, so this happens on the
                            // first item.
                            break;
                        }
                        foreach (var item1 in tmp1)
                        {
                            IEnumerable<IMatchResult> tmp2;
                            idx = item1;
                            if (c.Rpar.HasValue && RparPropMatcher.Specified)
                            {
                                tmp2 = RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, idx, ctxt);
                            }
                            else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                            {
                                tmp2 = MatchResult.SingleElementSequence(idx);
                            }
                            else
                            {
                                // yield break ends the whole enumeration, including any outer
                                // items not yet visited. Because the Rpar check ignores loop
                                // state, this happens on the first pass, before anything is
                                // yielded.
                                yield break;
                            }
                            // Only here, after all three properties have contributed, are results
                            // handed to the caller.
                            foreach (var item2 in tmp2)
                            {
                                idx = item2;
                                yield return idx;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Emits "(OraLocalDomainIndexClause _: ((@`_.Lpar`
            /// :L)&amp;(@`_.PartitionODCIParametersSeq` :P)&amp;(@`_.Rpar` :R)))", where L, P and R
            /// stand for the three sub-patterns, in the same order the match methods test them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraLocalDomainIndexClause");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar`");
                builder.Append(" ");
                builder.Append(":");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PartitionODCIParametersSeq`");
                builder.Append(" ");
                builder.Append(":");
                PartitionODCIParametersSeqPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar`");
                builder.Append(" ");
                builder.Append(":");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OraLocalPartitionedIndex through one optional compound property,
        /// PartitionedTable, using the option matcher given to the constructor.
        /// </summary>
        public class OraLocalPartitionedIndexMatcher : BaseTypeMatcher
        {
            private OptionMatcher PartitionedTablePropMatcher;
            public OraLocalPartitionedIndexMatcher(OptionMatcher PartitionedTablePropMatcher)
            {
                this.PartitionedTablePropMatcher = PartitionedTablePropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is OraLocalPartitionedIndex)
                {
                    IMatchResult tmp;
                    OraLocalPartitionedIndex c = (OraLocalPartitionedIndex)compound;
                    bs = new MatchResult(true);
                    // Four cases arise. Present with Specified delegates to the sub-matcher.
                    // Absent with unspecified succeeds. Present with unspecified fails, and absent
                    // with Specified fails.
                    if (c.PartitionedTable.HasValue && PartitionedTablePropMatcher.Specified)
                    {
                        tmp = PartitionedTablePropMatcher.Matcher.MatchCompound(c.PartitionedTable.Value);
                    }
                    else if (!c.PartitionedTable.HasValue && !PartitionedTablePropMatcher.Specified)
                    {
                        tmp = new MatchResult(true);
                    }
                    else
                    {
                        tmp = MatchResult.Fail;
                    }
                    // A failure from the only property is returned directly. A success is folded
                    // into the initial success.
                    if (!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
            /// <summary>
            /// Yields the sub-matcher's results starting from currBs, or currBs alone when the
            /// property is absent on both sides. It yields nothing on a presence mismatch or a
            /// wrong node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult idx = currBs;
                if (compound is OraLocalPartitionedIndex)
                {
                    OraLocalPartitionedIndex c = (OraLocalPartitionedIndex)compound;
                    IEnumerable<IMatchResult> tmp;
                    if (c.PartitionedTable.HasValue && PartitionedTablePropMatcher.Specified)
                    {
                        tmp = PartitionedTablePropMatcher.Matcher.MultiMatchCompound(c.PartitionedTable.Value, idx, ctxt);
                    }
                    else if (!c.PartitionedTable.HasValue && !PartitionedTablePropMatcher.Specified)
                    {
                        tmp = MatchResult.SingleElementSequence(idx);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (var item in tmp)
                    {
                        idx = item;
                        yield return idx;
                    }
                }
            }
            /// <summary>
            /// Writes "(OraLocalPartitionedIndex _: ((@`_.PartitionedTable` :" followed by the
            /// option matcher's pattern and then ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraLocalPartitionedIndex");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PartitionedTable`");
                builder.Append(" ");
                builder.Append(":");
                PartitionedTablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OraLocalXMLIndexClause with the same three-part optional scheme as the local
        /// domain index clause. The middle property is ParitionXMLIndexParametersClauseSeq, a
        /// compound matched between the Lpar and Rpar atoms.
        /// </summary>
        public class OraLocalXMLIndexClauseMatcher : BaseTypeMatcher
        {
            private OptionMatcher LparPropMatcher;
            private OptionMatcher ParitionXMLIndexParametersClauseSeqPropMatcher;
            private OptionMatcher RparPropMatcher;
            public OraLocalXMLIndexClauseMatcher(OptionMatcher LparPropMatcher, OptionMatcher ParitionXMLIndexParametersClauseSeqPropMatcher, OptionMatcher RparPropMatcher)
            {
                this.LparPropMatcher = LparPropMatcher;
                this.ParitionXMLIndexParametersClauseSeqPropMatcher = ParitionXMLIndexParametersClauseSeqPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }
            /// <summary>
            /// Tests Lpar, ParitionXMLIndexParametersClauseSeq and Rpar in that order. It returns
            /// the first failing result, or the success accumulated from all three.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is OraLocalXMLIndexClause)
                {
                    IMatchResult tmp;
                    OraLocalXMLIndexClause c = (OraLocalXMLIndexClause)compound;
                    bs = new MatchResult(true);
                    if (c.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        tmp = LparPropMatcher.Matcher.MatchAtom(c.Lpar.Value);
                    }
                    else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        tmp = new MatchResult(true);
                    }
                    else
                    {
                        tmp = MatchResult.Fail;
                    }
                    // Returning here skips the middle and Rpar checks entirely when Lpar presence
                    // and specification disagree.
                    if (!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                    if (c.ParitionXMLIndexParametersClauseSeq.HasValue && ParitionXMLIndexParametersClauseSeqPropMatcher.Specified)
                    {
                        tmp = ParitionXMLIndexParametersClauseSeqPropMatcher.Matcher.MatchCompound(c.ParitionXMLIndexParametersClauseSeq.Value);
                    }
                    else if (!c.ParitionXMLIndexParametersClauseSeq.HasValue && !ParitionXMLIndexParametersClauseSeqPropMatcher.Specified)
                    {
                        tmp = new MatchResult(true);
                    }
                    else
                    {
                        tmp = MatchResult.Fail;
                    }
                    // A mismatch in the middle property fails the whole clause even when Lpar
                    // already matched, because nothing is kept from a partial match.
                    if (!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                    if (c.Rpar.HasValue && RparPropMatcher.Specified)
                    {
                        tmp = RparPropMatcher.Matcher.MatchAtom(c.Rpar.Value);
                    }
                    else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                    {
                        tmp = new MatchResult(true);
                    }
                    else
                    {
                        tmp = MatchResult.Fail;
                    }
                    if (!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
            /// <summary>
            /// Lazily combines the three properties in nested loops. Each yielded result is the
            /// state after Rpar, built on one Lpar result and one middle-property result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult idx = currBs;
                if (compound is OraLocalXMLIndexClause)
                {
                    OraLocalXMLIndexClause c = (OraLocalXMLIndexClause)compound;
                    IEnumerable<IMatchResult> tmp;
                    if (c.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        tmp = LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, idx, ctxt);
                    }
                    else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        tmp = MatchResult.SingleElementSequence(idx);
                    }
                    else
                    {
                        // A Lpar mismatch ends the sequence before any sub-matcher runs.
                        yield break;
                    }
                    foreach (var item in tmp)
                    {
                        IEnumerable<IMatchResult> tmp1;
                        idx = item;
                        if (c.ParitionXMLIndexParametersClauseSeq.HasValue && ParitionXMLIndexParametersClauseSeqPropMatcher.Specified)
                        {
                            tmp1 = ParitionXMLIndexParametersClauseSeqPropMatcher.Matcher.MultiMatchCompound(c.ParitionXMLIndexParametersClauseSeq.Value, idx, ctxt);
                        }
                        else if (!c.ParitionXMLIndexParametersClauseSeq.HasValue && !ParitionXMLIndexParametersClauseSeqPropMatcher.Specified)
                        {
                            tmp1 = MatchResult.SingleElementSequence(idx);
                        }
                        else
                        {
                            // Exits the outer loop, after which the iterator finishes, so no
                            // result is produced. This is effectively the same outcome as yield
                            // break.
                            break;
                        }
                        foreach (var item1 in tmp1)
                        {
                            IEnumerable<IMatchResult> tmp2;
                            idx = item1;
                            if (c.Rpar.HasValue && RparPropMatcher.Specified)
                            {
                                tmp2 = RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, idx, ctxt);
                            }
                            else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                            {
                                tmp2 = MatchResult.SingleElementSequence(idx);
                            }
                            else
                            {
                                // Stops the entire enumeration, not just the current inner loop.
                                yield break;
                            }
                            foreach (var item2 in tmp2)
                            {
                                idx = item2;
                                yield return idx;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Emits "(OraLocalXMLIndexClause _: ((@`_.Lpar`
            /// :L)&amp;(@`_.ParitionXMLIndexParametersClauseSeq` :P)&amp;(@`_.Rpar` :R)))", where
            /// L, P and R stand for the sub-patterns.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraLocalXMLIndexClause");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar`");
                builder.Append(" ");
                builder.Append(":");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ParitionXMLIndexParametersClauseSeq`");
                builder.Append(" ");
                builder.Append(":");
                ParitionXMLIndexParametersClauseSeqPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar`");
                builder.Append(" ");
                builder.Append(":");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OraNameOrAliasWithIndexExpr. NameOrAlias is optional and goes through an
        /// option matcher, while IndexExpr is required and always checked by a plain matcher.
        /// </summary>
        public class OraNameOrAliasWithIndexExprMatcher : BaseTypeMatcher
        {
            private OptionMatcher NameOrAliasPropMatcher;
            private IMatcher IndexExprPropMatcher;
            public OraNameOrAliasWithIndexExprMatcher(OptionMatcher NameOrAliasPropMatcher, IMatcher IndexExprPropMatcher)
            {
                this.NameOrAliasPropMatcher = NameOrAliasPropMatcher;
                this.IndexExprPropMatcher = IndexExprPropMatcher;
            }
            /// <summary>
            /// Checks NameOrAlias first and then IndexExpr, combining both successes. It returns
            /// the first failure as soon as it appears.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is OraNameOrAliasWithIndexExpr)
                {
                    IMatchResult tmp;
                    OraNameOrAliasWithIndexExpr c = (OraNameOrAliasWithIndexExpr)compound;
                    bs = new MatchResult(true);
                    if (c.NameOrAlias.HasValue && NameOrAliasPropMatcher.Specified)
                    {
                        tmp = NameOrAliasPropMatcher.Matcher.MatchCompound(c.NameOrAlias.Value);
                    }
                    else if (!c.NameOrAlias.HasValue && !NameOrAliasPropMatcher.Specified)
                    {
                        tmp = new MatchResult(true);
                    }
                    else
                    {
                        tmp = MatchResult.Fail;
                    }
                    if (!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                    // IndexExpr has no presence check, so it is always matched once NameOrAlias
                    // has passed.
                    tmp = IndexExprPropMatcher.MatchCompound(c.IndexExpr);
                    if (!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
            /// <summary>
            /// Pairs each NameOrAlias outcome with every IndexExpr result built on it. When
            /// NameOrAlias is absent on both sides, the IndexExpr results simply extend currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is OraNameOrAliasWithIndexExpr)
                {
                    OraNameOrAliasWithIndexExpr c = (OraNameOrAliasWithIndexExpr)compound;
                    IEnumerable<IMatchResult> tmp;
                    if (c.NameOrAlias.HasValue && NameOrAliasPropMatcher.Specified)
                    {
                        tmp = NameOrAliasPropMatcher.Matcher.MultiMatchCompound(c.NameOrAlias.Value, bs, ctxt);
                    }
                    else if (!c.NameOrAlias.HasValue && !NameOrAliasPropMatcher.Specified)
                    {
                        tmp = MatchResult.SingleElementSequence(bs);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (var item in tmp)
                    {
                        bs = item;
                        // A fresh IndexExpr enumeration is started for every NameOrAlias result,
                        // so bindings from that result are visible to the IndexExpr match.
                        foreach (var item1 in IndexExprPropMatcher.MultiMatchCompound(c.IndexExpr, bs, ctxt))
                        {
                            bs = item1;
                            yield return bs;
                        }
                    }
                }
            }
            /// <summary>
            /// Emits "(OraNameOrAliasWithIndexExpr _: ((@`_.NameOrAlias` :N)&amp;(@`_.IndexExpr`
            /// :E)))", where N is the option matcher's pattern and E the index expression matcher's
            /// pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraNameOrAliasWithIndexExpr");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NameOrAlias`");
                builder.Append(" ");
                builder.Append(":");
                NameOrAliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexExpr`");
                builder.Append(" ");
                builder.Append(":");
                IndexExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OraNameWithAliasMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// TableName is required and uses a plain matcher, while Alias is optional and governed
            /// by the option matcher's Specified flag.
            /// </summary>
            private IMatcher TableNamePropMatcher;
            private OptionMatcher AliasPropMatcher;
            public OraNameWithAliasMatcher(IMatcher TableNamePropMatcher, OptionMatcher AliasPropMatcher)
            {
                this.TableNamePropMatcher = TableNamePropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
            }
            /// <summary>
            /// Requires the TableName match to succeed before Alias is considered. Either failure
            /// is returned directly, and on success both results are folded into the accumulator.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is OraNameWithAlias)
                {
                    IMatchResult tmp;
                    OraNameWithAlias c = (OraNameWithAlias)compound;
                    bs = new MatchResult(true);
                    tmp = TableNamePropMatcher.MatchCompound(c.TableName);
                    if (!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                    // For example, a node with no alias passes only if AliasPropMatcher is not
                    // Specified, and a node with an alias passes only if it is Specified and the
                    // alias matcher succeeds.
                    if (c.Alias.HasValue && AliasPropMatcher.Specified)
                    {
                        tmp = AliasPropMatcher.Matcher.MatchCompound(c.Alias.Value);
                    }
                    else if (!c.Alias.HasValue && !AliasPropMatcher.Specified)
                    {
                        tmp = new MatchResult(true);
                    }
                    else
                    {
                        tmp = MatchResult.Fail;
                    }
                    if (!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
            /// <summary>
            /// Each TableName result becomes the starting state for the Alias step, and every
            /// resulting Alias outcome is yielded. A wrong node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is OraNameWithAlias)
                {
                    OraNameWithAlias c = (OraNameWithAlias)compound;
                    foreach (var item in TableNamePropMatcher.MultiMatchCompound(c.TableName, bs, ctxt))
                    {
                        IEnumerable<IMatchResult> tmp;
                        bs = item;
                        if (c.Alias.HasValue && AliasPropMatcher.Specified)
                        {
                            tmp = AliasPropMatcher.Matcher.MultiMatchCompound(c.Alias.Value, bs, ctxt);
                        }
                        else if (!c.Alias.HasValue && !AliasPropMatcher.Specified)
                        {
                            tmp = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // An Alias presence mismatch leaves the TableName loop and ends the
                            // iterator with nothing yielded. The check does not depend on the
                            // TableName result, so it triggers on the first one.
                            break;
                        }
                        foreach (var item1 in tmp)
                        {
                            bs = item1;
                            yield return bs;
                        }
                    }
                }
            }
        }
    }
}
