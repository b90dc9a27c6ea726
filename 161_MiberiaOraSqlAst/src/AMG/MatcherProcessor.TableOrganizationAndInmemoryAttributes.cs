/*
 * Matchers for several Oracle table-organization and in-memory AST nodes, each checking that a
 * node has the expected runtime type and then testing its properties one after another against
 * sub-matchers supplied through the constructor. Match gives a single result, folding each
 * property's result into an accumulator with Combine and returning the first failing result as
 * soon as one appears. MultiMatchCompound instead threads an incoming result through nested loops,
 * one per property in declaration order, so every combination of alternatives from the
 * sub-matchers is yielded as a separate result. Optional properties follow one rule: a present
 * value needs a specified OptionMatcher, an absent value needs an unspecified one, and any other
 * pairing fails. GenerateMatchinePattern renders the same structure as text, naming the node type
 * and joining one bracketed group per property with an ampersand.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraDeferredSegmentPhysicalPropertyStartMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Enumerates every way the DeferredSegment property can match, starting from currBs. A
            /// node of any other type yields nothing, so callers see an empty sequence rather than
            /// a failure object.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            { 
                var per = currBs;
                if(compound is OraDeferredSegmentPhysicalPropertyStart)
                {
                    var c = (OraDeferredSegmentPhysicalPropertyStart)compound;
                    IEnumerable<IMatchResult> results;
                    // Three-way presence rule: a value and a specified matcher delegate to that
                    // matcher, neither passes through, and one without the other is a mismatch.
                    if(c.DeferredSegment.HasValue && DeferredSegmentPropMatcher.Specified)
                    {
                        results = DeferredSegmentPropMatcher.Matcher.MultiMatchCompound(c.DeferredSegment.Value, per, ctxt);
                    }
                    else if(!c.DeferredSegment.HasValue && !DeferredSegmentPropMatcher.Specified)
                    {
                        // Nothing to test, so the incoming result is wrapped as a one-element
                        // sequence and flows through the loop below unchanged.
                        results = MatchResult.SingleElementSequence(per);
                    }
                    else
                    {
                        // Presence mismatch ends the enumeration before anything is yielded, which
                        // is how this method reports that the node does not match.
                        yield break;
                    }
                    // per is overwritten on each pass, so each yielded value is the result the
                    // sub-matcher produced for that alternative.
                    foreach(var e1 in results)
                    {
                        per = e1;
                        yield return per; 
                    }
                }
            }

            /// <summary>
            /// Writes this matcher as pattern text; for a DeferredSegment sub-pattern P the output
            /// is (OraDeferredSegmentPhysicalPropertyStart _: ((@`_.DeferredSegment` :P))), the
            /// first and last appends supplying the outermost brackets.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraDeferredSegmentPhysicalPropertyStart _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    {
                        builder.Append("@`_.DeferredSegment` :");
                        this.DeferredSegmentPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraExternalPartitionAttributesPhysicalPropertyStart node on three properties
        /// in fixed order: optional DeferredSegment, required ExternalTableClause, optional
        /// RejectLimit. Each OptionMatcher field carries both whether its property is expected and,
        /// when it is, the matcher for the value.
        /// </summary>
        public class OraExternalPartitionAttributesPhysicalPropertyStartMatcher : BaseTypeMatcher
        {
            private OptionMatcher DeferredSegmentPropMatcher;
            private IMatcher ExternalTableClausePropMatcher;
            private OptionMatcher RejectLimitPropMatcher;
            /// <summary>
            /// Stores the three sub-matchers unchanged; Match, MultiMatchCompound and
            /// GenerateMatchinePattern read them in the same order as the parameters.
            /// </summary>
            public OraExternalPartitionAttributesPhysicalPropertyStartMatcher(OptionMatcher DeferredSegmentPropMatcher, IMatcher ExternalTableClausePropMatcher, OptionMatcher RejectLimitPropMatcher)
            {
                this.DeferredSegmentPropMatcher = DeferredSegmentPropMatcher;
                this.ExternalTableClausePropMatcher = ExternalTableClausePropMatcher;
                this.RejectLimitPropMatcher = RejectLimitPropMatcher;
            }

            /// <summary>
            /// Checks the properties in order and stops at the first failure, returning that
            /// sub-result itself rather than MatchResult.Fail, so the caller sees what the failing
            /// sub-matcher reported. per starts as a successful empty result and grows through
            /// Combine; with DeferredSegment absent and unspecified, ExternalTableClause matching,
            /// and RejectLimit present with a specified matcher that matches, the return value is
            /// the seed combined with three successful results.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is OraExternalPartitionAttributesPhysicalPropertyStart)
                {
                    var c = (OraExternalPartitionAttributesPhysicalPropertyStart)compound;
                    IMatchResult tempMatchResult;
                    IMatchResult per = new MatchResult(true);
                    if(c.DeferredSegment.HasValue && DeferredSegmentPropMatcher.Specified)
                    {
                        tempMatchResult = DeferredSegmentPropMatcher.Matcher.MatchCompound(c.DeferredSegment.Value);
                    }
                    else if(!c.DeferredSegment.HasValue && !DeferredSegmentPropMatcher.Specified)
                    {
                        tempMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        // A value with no expected matcher, or an expected matcher with no value,
                        // fails the whole node.
                        tempMatchResult = MatchResult.Fail;
                    }
                    if(!tempMatchResult.Success)
                    {
                        return tempMatchResult;
                    }
                    else
                    {
                        per = per.Combine(tempMatchResult);
                    }
					
					// ExternalTableClause is not optional, so its matcher is applied directly with
					// no presence check.
					tempMatchResult = ExternalTableClausePropMatcher.MatchCompound(c.ExternalTableClause);
					if(!tempMatchResult.Success)
					{
						return tempMatchResult;
					}
					else
					{
						per = per.Combine(tempMatchResult);
					}
					
                    if(c.RejectLimit.HasValue && RejectLimitPropMatcher.Specified)
                    {
                        tempMatchResult = RejectLimitPropMatcher.Matcher.MatchCompound(c.RejectLimit.Value);
                    }
                    else if(!c.RejectLimit.HasValue && !RejectLimitPropMatcher.Specified)
                    {
                        tempMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        tempMatchResult = MatchResult.Fail;
                    }
                    if(!tempMatchResult.Success)
                    {
                        return tempMatchResult;
                    }
                    else
                    {
                        per = per.Combine(tempMatchResult);
                    }
                    return per;
                }
                // Wrong node type gives a plain failure without consulting any sub-matcher.
                return MatchResult.Fail;
            }

            /// <summary>
            /// Backtracking form of Match: each property adds a loop over its alternatives, nested
            /// in declaration order, and a result is yielded only from the innermost loop once all
            /// three properties have matched in one chain. Each sub-matcher receives the result
            /// left by the property before it, so earlier bindings are visible later. If
            /// DeferredSegment yields two results, ExternalTableClause yields one for each, and
            /// RejectLimit passes through, the caller receives two results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var per = currBs;
                if(compound is OraExternalPartitionAttributesPhysicalPropertyStart)
                {
                    var c = (OraExternalPartitionAttributesPhysicalPropertyStart)compound;
                    IEnumerable<IMatchResult> results;
                    if(c.DeferredSegment.HasValue && DeferredSegmentPropMatcher.Specified)
                    {
                        results = DeferredSegmentPropMatcher.Matcher.MultiMatchCompound(c.DeferredSegment.Value, per, ctxt);
                    }
                    else if(!c.DeferredSegment.HasValue && !DeferredSegmentPropMatcher.Specified)
                    {
                        results = MatchResult.SingleElementSequence(per);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach(var e1 in results)
                    {
                        per = e1;
						
						// results1 is reassigned for every ExternalTableClause alternative,
						// because the RejectLimit matcher must start from that alternative's
						// result.
						IEnumerable<IMatchResult> results1;
						foreach(var e2 in ExternalTableClausePropMatcher.MultiMatchCompound(c.ExternalTableClause, per, ctxt))
						{
							per = e2;
							
							if(c.RejectLimit.HasValue && RejectLimitPropMatcher.Specified)
							{
								results1 = RejectLimitPropMatcher.Matcher.MultiMatchCompound(c.RejectLimit.Value, per, ctxt);
							}
							else if(!c.RejectLimit.HasValue && !RejectLimitPropMatcher.Specified)
							{
								results1 = MatchResult.SingleElementSequence(per);
							}
							else
							{
								// The presence test depends only on the node and the matcher, not
								// on per, so if it fails it does so on the first
								// ExternalTableClause alternative, before anything was yielded,
								// and the sequence ends empty.
								yield break;
							}
							foreach(var e3 in results1)
							{
								per = e3;
								yield return per; 
							}
						}
                    }
                }
            }

            /// <summary>
            /// Lists the three properties as bracketed groups joined by &amp;, in the order Match
            /// checks them; with sub-patterns A, B and C the output is
            /// (OraExternalPartitionAttributesPhysicalPropertyStart _: ((@`_.DeferredSegment`
            /// :A)&amp;(@`_.ExternalTableClause` :B)&amp;(@`_.RejectLimit` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraExternalPartitionAttributesPhysicalPropertyStart _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    {
                        builder.Append("@`_.DeferredSegment` :");
                        this.DeferredSegmentPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    {
                        builder.Append("@`_.ExternalTableClause` :");
                        this.ExternalTableClausePropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    {
                        builder.Append("@`_.RejectLimit` :");
                        this.RejectLimitPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                } 
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraHeapOrgTableClause by its Clauses list alone, using a sequence matcher
        /// over SqlClause items.
        /// </summary>
        public class OraHeapOrgTableClauseMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<Miberia.AnsiSql.AST.SqlClause> ClausesPropMatcher;
            public OraHeapOrgTableClauseMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlClause> ClausesPropMatcher)
            {
                this.ClausesPropMatcher = ClausesPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is OraHeapOrgTableClause)
                {
                    var c = (OraHeapOrgTableClause)compound;
                    IMatchResult tempMatchResult;
                    IMatchResult per = new MatchResult(true);
                    // The sequence matcher starts at index 0, the head of the Clauses list; how
                    // much of the list it must consume is left to that matcher.
                    tempMatchResult = ClausesPropMatcher.Match(0, c.Clauses);
                    if(!tempMatchResult.Success)
                    {
                        return tempMatchResult;
                    }
                    else
                    {
                        per = per.Combine(tempMatchResult);
                    }
                    return per;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields one result for each way the sequence matcher can match Clauses from index 0,
            /// each built on currBs; nothing is yielded for another node type or when the sequence
            /// does not match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var per = currBs;
                if(compound is OraHeapOrgTableClause)
                {
                    var c = (OraHeapOrgTableClause)compound;
                    foreach(var e1 in ClausesPropMatcher.MultiMatch(0, c.Clauses, per, ctxt))
                    {
                        per = e1;
            
                        yield return per; 
                    }
                }
            }

            /// <summary>
            /// Single-group pattern, for example (OraHeapOrgTableClause _: ((@`_.Clauses` :S))) for
            /// a sequence pattern S.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraHeapOrgTableClause _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    {
                        builder.Append("@`_.Clauses` :");
                        this.ClausesPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                } 
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraIndexOrgOverflowClause on an optional Including value, an optional
        /// ColumnName and a required SegmentAttributeClause sequence, in that order.
        /// </summary>
        public class OraIndexOrgOverflowClauseMatcher : BaseTypeMatcher
        {
            private OptionMatcher IncludingPropMatcher;
            private OptionMatcher ColumnNamePropMatcher;
            private ISeqMatcher<Miberia.AnsiSql.AST.SqlClause> SegmentAttributeClausePropMatcher;
            public OraIndexOrgOverflowClauseMatcher(OptionMatcher IncludingPropMatcher, OptionMatcher ColumnNamePropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlClause> SegmentAttributeClausePropMatcher)
            {
                this.IncludingPropMatcher = IncludingPropMatcher;
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.SegmentAttributeClausePropMatcher = SegmentAttributeClausePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is OraIndexOrgOverflowClause)
                {
                    var c = (OraIndexOrgOverflowClause)compound;
                    IMatchResult tempMatchResult;
                    IMatchResult per = new MatchResult(true);
                    if(c.Including.HasValue && IncludingPropMatcher.Specified)
                    {
                        // Including is matched through MatchAtom rather than MatchCompound, so the
                        // specified matcher is handed an atomic value here.
                        tempMatchResult = IncludingPropMatcher.Matcher.MatchAtom(c.Including.Value);
                    }
                    else if(!c.Including.HasValue && !IncludingPropMatcher.Specified)
                    {
                        tempMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        tempMatchResult = MatchResult.Fail;
                    }
                    if(!tempMatchResult.Success)
                    {
                        return tempMatchResult;
                    }
                    else
                    {
                        per = per.Combine(tempMatchResult);
                    }
                    if(c.ColumnName.HasValue && ColumnNamePropMatcher.Specified)
                    {
                        tempMatchResult = ColumnNamePropMatcher.Matcher.MatchCompound(c.ColumnName.Value);
                    }
                    else if(!c.ColumnName.HasValue && !ColumnNamePropMatcher.Specified)
                    {
                        tempMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        tempMatchResult = MatchResult.Fail;
                    }
                    if(!tempMatchResult.Success)
                    {
                        return tempMatchResult;
                    }
                    else
                    {
                        per = per.Combine(tempMatchResult);
                    }
                    // The segment attribute sequence is required and is matched from index 0 after
                    // both optional properties have passed.
                    tempMatchResult = SegmentAttributeClausePropMatcher.Match(0, c.SegmentAttributeClause);
                    if(!tempMatchResult.Success)
                    {
                        return tempMatchResult;
                    }
                    else
                    {
                        per = per.Combine(tempMatchResult);
                    }
                    return per;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Three nested loops: Including alternatives, then ColumnName alternatives from each,
            /// then sequence matches from each of those; only the innermost loop yields, so every
            /// result has passed all three properties.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var per = currBs;
                if(compound is OraIndexOrgOverflowClause)
                {
                    var c = (OraIndexOrgOverflowClause)compound;
                    IEnumerable<IMatchResult> results;
                    if(c.Including.HasValue && IncludingPropMatcher.Specified)
                    {
                        // MultiMatchAtom mirrors the MatchAtom call in Match, so the single and
                        // multi paths agree that Including is atomic.
                        results = IncludingPropMatcher.Matcher.MultiMatchAtom(c.Including.Value, per, ctxt);
                    }
                    else if(!c.Including.HasValue && !IncludingPropMatcher.Specified)
                    {
                        results = MatchResult.SingleElementSequence(per);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach(var e1 in results)
                    {
                        per = e1;
                        IEnumerable<IMatchResult> results1;
                        if(c.ColumnName.HasValue && ColumnNamePropMatcher.Specified)
                        {
                            results1 = ColumnNamePropMatcher.Matcher.MultiMatchCompound(c.ColumnName.Value, per, ctxt);
                        }
                        else if(!c.ColumnName.HasValue && !ColumnNamePropMatcher.Specified)
                        {
                            results1 = MatchResult.SingleElementSequence(per);
                        }
                        else
                        {
                            // Re-evaluated for each Including alternative, but it depends only on
                            // the node and matcher, so a mismatch is hit on the first pass and
                            // nothing is yielded.
                            yield break;
                        }
                        foreach(var e2 in results1)
                        {
                            per = e2;
                            foreach(var e3 in SegmentAttributeClausePropMatcher.MultiMatch(0, c.SegmentAttributeClause, per, ctxt))
                            {
                                per = e3;
                    
                                yield return per; 
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Three groups joined by &amp;, in the order Including, ColumnName,
            /// SegmentAttributeClause, matching the order of the checks above.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraIndexOrgOverflowClause _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    {
                        builder.Append("@`_.Including` :");
                        this.IncludingPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    {
                        builder.Append("@`_.ColumnName` :");
                        this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    {
                        builder.Append("@`_.SegmentAttributeClause` :");
                        this.SegmentAttributeClausePropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                } 
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraIndexOrgTableClause on a required sequence of OraMappingPctthresholdPrefix
        /// items followed by an optional overflow clause.
        /// </summary>
        public class OraIndexOrgTableClauseMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<OraMappingPctthresholdPrefix> IndexOrgTableSequencePropMatcher;
            private OptionMatcher IndexOrgOverflowClausePropMatcher;
            public OraIndexOrgTableClauseMatcher(ISeqMatcher<OraMappingPctthresholdPrefix> IndexOrgTableSequencePropMatcher, OptionMatcher IndexOrgOverflowClausePropMatcher)
            {
                this.IndexOrgTableSequencePropMatcher = IndexOrgTableSequencePropMatcher;
                this.IndexOrgOverflowClausePropMatcher = IndexOrgOverflowClausePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is OraIndexOrgTableClause)
                {
                    var c = (OraIndexOrgTableClause)compound;
                    IMatchResult tempMatchResult;
                    IMatchResult per = new MatchResult(true);
                    // The required sequence is tested first; if it fails, the overflow clause is
                    // never examined.
                    tempMatchResult = IndexOrgTableSequencePropMatcher.Match(0, c.IndexOrgTableSequence);
                    if(!tempMatchResult.Success)
                    {
                        return tempMatchResult;
                    }
                    else
                    {
                        per = per.Combine(tempMatchResult);
                    }
                    if(c.IndexOrgOverflowClause.HasValue && IndexOrgOverflowClausePropMatcher.Specified)
                    {
                        tempMatchResult = IndexOrgOverflowClausePropMatcher.Matcher.MatchCompound(c.IndexOrgOverflowClause.Value);
                    }
                    else if(!c.IndexOrgOverflowClause.HasValue && !IndexOrgOverflowClausePropMatcher.Specified)
                    {
                        tempMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        tempMatchResult = MatchResult.Fail;
                    }
                    if(!tempMatchResult.Success)
                    {
                        return tempMatchResult;
                    }
                    else
                    {
                        per = per.Combine(tempMatchResult);
                    }
                    return per;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// For each way the prefix sequence matches from index 0, the overflow clause is tried
            /// starting from that result, and one result is yielded per surviving pair.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var per = currBs;
                if(compound is OraIndexOrgTableClause)
                {
                    var c = (OraIndexOrgTableClause)compound;
                    foreach(var e1 in IndexOrgTableSequencePropMatcher.MultiMatch(0, c.IndexOrgTableSequence, per, ctxt))
                    {
                        per = e1;
            
                        IEnumerable<IMatchResult> results;
                        if(c.IndexOrgOverflowClause.HasValue && IndexOrgOverflowClausePropMatcher.Specified)
                        {
                            results = IndexOrgOverflowClausePropMatcher.Matcher.MultiMatchCompound(c.IndexOrgOverflowClause.Value, per, ctxt);
                        }
                        else if(!c.IndexOrgOverflowClause.HasValue && !IndexOrgOverflowClausePropMatcher.Specified)
                        {
                            results = MatchResult.SingleElementSequence(per);
                        }
                        else
                        {
                            // Reached only after the sequence produced a first match, since the
                            // check sits inside its loop; the presence test does not change
                            // between passes, so the enumeration ends with nothing yielded.
                            yield break;
                        }
                        foreach(var e2 in results)
                        {
                            per = e2;
                            yield return per; 
                        }
                    }
                }
            }

            /// <summary>
            /// Two groups joined by &amp;, the prefix sequence first and the overflow option
            /// second, in the order the matching methods test them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraIndexOrgTableClause _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    {
                        builder.Append("@`_.IndexOrgTableSequence` :");
                        this.IndexOrgTableSequencePropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    {
                        builder.Append("@`_.IndexOrgOverflowClause` :");
                        this.IndexOrgOverflowClausePropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                } 
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraInmemoryAttributes node solely by its optional InmemoryAttributesOptions
        /// property.
        /// </summary>
        public class OraInmemoryAttributesMatcher : BaseTypeMatcher
        {
            private OptionMatcher InmemoryAttributesOptionsPropMatcher;
            public OraInmemoryAttributesMatcher(OptionMatcher InmemoryAttributesOptionsPropMatcher)
            {
                this.InmemoryAttributesOptionsPropMatcher = InmemoryAttributesOptionsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is OraInmemoryAttributes)
                {
                    var c = (OraInmemoryAttributes)compound;
                    IMatchResult tempMatchResult;
                    IMatchResult per = new MatchResult(true);
                    // A matcher built with an unspecified option accepts only nodes without
                    // options, and a specified one accepts only nodes that have them and whose
                    // options its matcher accepts.
                    if(c.InmemoryAttributesOptions.HasValue && InmemoryAttributesOptionsPropMatcher.Specified)
                    {
                        tempMatchResult = InmemoryAttributesOptionsPropMatcher.Matcher.MatchCompound(c.InmemoryAttributesOptions.Value);
                    }
                    else if(!c.InmemoryAttributesOptions.HasValue && !InmemoryAttributesOptionsPropMatcher.Specified)
                    {
                        tempMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        tempMatchResult = MatchResult.Fail;
                    }
                    if(!tempMatchResult.Success)
                    {
                        return tempMatchResult;
                    }
                    else
                    {
                        per = per.Combine(tempMatchResult);
                    }
                    return per;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields the option matcher's alternatives, or the unchanged currBs when nothing is
            /// present or expected, or nothing at all on a presence mismatch or a different node
            /// type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var per = currBs;
                if(compound is OraInmemoryAttributes)
                {
                    var c = (OraInmemoryAttributes)compound;
                    IEnumerable<IMatchResult> results;
                    if(c.InmemoryAttributesOptions.HasValue && InmemoryAttributesOptionsPropMatcher.Specified)
                    {
                        results = InmemoryAttributesOptionsPropMatcher.Matcher.MultiMatchCompound(c.InmemoryAttributesOptions.Value, per, ctxt);
                    }
                    else if(!c.InmemoryAttributesOptions.HasValue && !InmemoryAttributesOptionsPropMatcher.Specified)
                    {
                        results = MatchResult.SingleElementSequence(per);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach(var e1 in results)
                    {
                        per = e1;
                        yield return per; 
                    }
                }
            }

            /// <summary>
            /// Single-group pattern, for example (OraInmemoryAttributes _:
            /// ((@`_.InmemoryAttributesOptions` :O))) for an option pattern O.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraInmemoryAttributes _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    {
                        builder.Append("@`_.InmemoryAttributesOptions` :");
                        this.InmemoryAttributesOptionsPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                } 
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class OraInmemoryAttributesOptionsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Four optional properties, each wrapped in an OptionMatcher saying whether the
            /// property is expected and how its value is matched.
            /// </summary>
            private OptionMatcher PriorityPropMatcher;
            private OptionMatcher MemcompressPropMatcher;
            private OptionMatcher DistributePropMatcher;
            private OptionMatcher DuplicatePropMatcher;
            public OraInmemoryAttributesOptionsMatcher(OptionMatcher PriorityPropMatcher, OptionMatcher MemcompressPropMatcher, OptionMatcher DistributePropMatcher, OptionMatcher DuplicatePropMatcher)
            {
                this.PriorityPropMatcher = PriorityPropMatcher;
                this.MemcompressPropMatcher = MemcompressPropMatcher;
                this.DistributePropMatcher = DistributePropMatcher;
                this.DuplicatePropMatcher = DuplicatePropMatcher;
            }

            /// <summary>
            /// Applies the three-way presence rule to Priority, Memcompress, Distribute and
            /// Duplicate in that order, combining each success into per and returning the first
            /// failing sub-result unchanged. For a node with only Priority set and all four options
            /// specified, Priority is matched, then Memcompress, absent but expected, returns
            /// MatchResult.Fail, and Distribute and Duplicate are never examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is OraInmemoryAttributesOptions)
                {
                    var c = (OraInmemoryAttributesOptions)compound;
                    IMatchResult tempMatchResult;
                    IMatchResult per = new MatchResult(true);
                    if(c.Priority.HasValue && PriorityPropMatcher.Specified)
                    {
                        tempMatchResult = PriorityPropMatcher.Matcher.MatchCompound(c.Priority.Value);
                    }
                    else if(!c.Priority.HasValue && !PriorityPropMatcher.Specified)
                    {
                        tempMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        tempMatchResult = MatchResult.Fail;
                    }
                    if(!tempMatchResult.Success)
                    {
                        return tempMatchResult;
                    }
                    else
                    {
                        per = per.Combine(tempMatchResult);
                    }
                    if(c.Memcompress.HasValue && MemcompressPropMatcher.Specified)
                    {
                        tempMatchResult = MemcompressPropMatcher.Matcher.MatchCompound(c.Memcompress.Value);
                    }
                    else if(!c.Memcompress.HasValue && !MemcompressPropMatcher.Specified)
                    {
                        tempMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        tempMatchResult = MatchResult.Fail;
                    }
                    if(!tempMatchResult.Success)
                    {
                        return tempMatchResult;
                    }
                    else
                    {
                        per = per.Combine(tempMatchResult);
                    }
                    if(c.Distribute.HasValue && DistributePropMatcher.Specified)
                    {
                        tempMatchResult = DistributePropMatcher.Matcher.MatchCompound(c.Distribute.Value);
                    }
                    else if(!c.Distribute.HasValue && !DistributePropMatcher.Specified)
                    {
                        tempMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        tempMatchResult = MatchResult.Fail;
                    }
                    if(!tempMatchResult.Success)
                    {
                        return tempMatchResult;
                    }
                    else
                    {
                        per = per.Combine(tempMatchResult);
                    }
                    if(c.Duplicate.HasValue && DuplicatePropMatcher.Specified)
                    {
                        tempMatchResult = DuplicatePropMatcher.Matcher.MatchCompound(c.Duplicate.Value);
                    }
                    else if(!c.Duplicate.HasValue && !DuplicatePropMatcher.Specified)
                    {
                        tempMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        tempMatchResult = MatchResult.Fail;
                    }
                    if(!tempMatchResult.Success)
                    {
                        return tempMatchResult;
                    }
                    else
                    {
                        per = per.Combine(tempMatchResult);
                    }
                    return per;
                }
                // Any other node type fails without touching the options.
                return MatchResult.Fail;
            }
        }
    }
}
