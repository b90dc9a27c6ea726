/*
 * Matches DB2 SQL syntax-tree nodes against patterns, one nested matcher class per node type, each
 * holding sub-matchers for that node's properties. Match returns one result: it checks the node's
 * type, runs the property sub-matchers in a fixed order, combines their results, and stops at the
 * first failure. MultiMatchCompound is the lazy, backtracking form. It feeds each result from one
 * property into the matcher for the next property, and yields every complete combination.
 * GenerateMatchinePattern writes the pattern text for a node type by wrapping the text that each
 * sub-matcher writes for its property.
 */
namespace Miberia.DB2.Sql.Ast.AMG
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class Db2LargeOrRegularModeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Gives a failure result for any node that is not a Db2LargeOrRegularMode. Otherwise
            /// it starts from a success result and combines in the result of matching the Keyword
            /// atom.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is DB2.Sql.Ast.Db2LargeOrRegularMode c)
                {
                    bs=new MatchResult(true);
                    var bss = this.KeywordPropMatcher.MatchAtom(c.Keyword);
                    // Returns the keyword matcher's own failing result, not MatchResult.Fail, so
                    // the caller sees whatever that sub-matcher reported.
                    if (!bss.Success) return bss;
                    bs=bs.Combine(bss);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
            /// <summary>
            /// Yields nothing when the node has the wrong type. Otherwise it yields one result for
            /// each way the keyword matcher accepts Keyword, each built on top of the caller's
            /// currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is DB2.Sql.Ast.Db2LargeOrRegularMode c)
                {
                    foreach(var x0 in this.KeywordPropMatcher.MultiMatchAtom(c.Keyword, bs, ctxt))
                    {
                        bs = x0;
                        yield return bs;
                    }
                }
            }
            
            /// <summary>
            /// Writes "(Db2LargeOrRegularMode _: ((@`_.Keyword` :" followed by the keyword
            /// matcher's own text, then three closing parentheses. The three closers balance the
            /// three openers that come before the sub-pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append(@"Db2LargeOrRegularMode _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }

        /// <summary>
        /// Matches Db2ManagedByAutomaticStorage nodes, whose StorageGroup and SizeAttributes
        /// properties are both optional. Each property is checked against an OptionMatcher that
        /// says whether the pattern expects a value at all.
        /// </summary>
        public class Db2ManagedByAutomaticStorageMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The two sub-matchers are set only here and are not reassigned anywhere in the class.
            /// </summary>
            public Db2ManagedByAutomaticStorageMatcher(OptionMatcher StorageGroupPropMatcher, OptionMatcher SizeAttributesPropMatcher)
            {
                this.StorageGroupPropMatcher=StorageGroupPropMatcher;
                this.SizeAttributesPropMatcher=SizeAttributesPropMatcher;
            }
            private OptionMatcher StorageGroupPropMatcher;
            private OptionMatcher SizeAttributesPropMatcher;
            /// <summary>
            /// Checks StorageGroup first and SizeAttributes second. A failure on StorageGroup
            /// returns at once, so SizeAttributes is never examined in that case.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is DB2.Sql.Ast.Db2ManagedByAutomaticStorage c)
                {
                    bs=new MatchResult(true);
                    IMatchResult bss;
                    // Three cases: value present and pattern specified, so the inner matcher
                    // decides; value absent and pattern unspecified, so the property matches
                    // trivially; any mismatch fails. For example, a node with no storage group
                    // matched against a pattern that names one lands in the final else and fails.
                    if (c.StorageGroup.HasValue && this.StorageGroupPropMatcher.Specified)
                    {
                        bss = this.StorageGroupPropMatcher.Matcher.MatchCompound(c.StorageGroup.Value);
                    }
                    else if (!c.StorageGroup.HasValue && !this.StorageGroupPropMatcher.Specified)
                    {
                        bss = new MatchResult(true);
                    }
                    else
                    {
                        bss = MatchResult.Fail;
                    }
                    // Stops on the first failing property and hands back that property's result
                    // unchanged.
                    if (!bss.Success) return bss;
                    bs=bs.Combine(bss);
                    // Uses the same presence rule as StorageGroup. A success here is combined into
                    // bs, which already holds the StorageGroup result.
                    if (c.SizeAttributes.HasValue && this.SizeAttributesPropMatcher.Specified)
                    {
                        bss = this.SizeAttributesPropMatcher.Matcher.MatchCompound(c.SizeAttributes.Value);
                    }
                    else if (!c.SizeAttributes.HasValue && !this.SizeAttributesPropMatcher.Specified)
                    {
                        bss = new MatchResult(true);
                    }
                    else
                    {
                        bss = MatchResult.Fail;
                    }
                    if (!bss.Success) return bss;
                    bs=bs.Combine(bss);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
            /// <summary>
            /// Enumerates lazily. Each StorageGroup result becomes the starting result for
            /// SizeAttributes, and every result from that inner step is yielded. With two
            /// StorageGroup results and one SizeAttributes result each, two results come out.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is DB2.Sql.Ast.Db2ManagedByAutomaticStorage c)
                {
                    IEnumerable<IMatchResult> x0;
                    if (c.StorageGroup.HasValue && this.StorageGroupPropMatcher.Specified)
                    {
                        x0=this.StorageGroupPropMatcher.Matcher.MultiMatchCompound(c.StorageGroup.Value, bs, ctxt);
                    }
                    else if (!c.StorageGroup.HasValue && !this.StorageGroupPropMatcher.Specified)
                    {
                        // When both the value and the pattern are absent, the sequence holds the
                        // current result alone, so the loop below runs exactly once and passes bs
                        // through unchanged.
                        x0=MatchResult.SingleElementSequence(bs);
                    }
                    else
                    {
        
                        // A presence mismatch ends the whole enumeration, so the caller receives
                        // no results for this node.
                        yield break;
                    }
                    // bs is reassigned to each outer result before the SizeAttributes step, so
                    // that step builds on the StorageGroup match and not on the caller's original
                    // currBs.
                    foreach(var x1 in x0)
                    {
                        bs = x1;
                        IEnumerable<IMatchResult> x2;
                        // This presence check does not depend on x1. A mismatch here therefore
                        // ends the sequence on the first outer pass, before anything is yielded.
                        if (c.SizeAttributes.HasValue && this.SizeAttributesPropMatcher.Specified)
                        {
                            x2=this.SizeAttributesPropMatcher.Matcher.MultiMatchCompound(c.SizeAttributes.Value, bs, ctxt);
                        }
                        else if (!c.SizeAttributes.HasValue && !this.SizeAttributesPropMatcher.Specified)
                        {
                            x2=MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
            
                            yield break;
                        }
                        foreach(var x3 in x2)
                        {
                            bs = x3;
                            yield return bs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Joins the two property sub-patterns with "&amp;" inside the type wrapper, giving
            /// "(Db2ManagedByAutomaticStorage _: ((@`_.StorageGroup` :…)&amp;(@`_.SizeAttributes`
            /// :…)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append(@"Db2ManagedByAutomaticStorage _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StorageGroup` :");
                this.StorageGroupPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SizeAttributes` :");
                this.SizeAttributesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }

        /// <summary>
        /// Matches Db2ManagedByDatabase nodes. UsingContainers is a required list checked by a
        /// sequence matcher, and SizeAttributes is an optional property.
        /// </summary>
        public class Db2ManagedByDatabaseMatcher : BaseTypeMatcher
        {
            public Db2ManagedByDatabaseMatcher(ISeqMatcher<Db2DatabaseContainer> UsingContainersPropMatcher, OptionMatcher SizeAttributesPropMatcher)
            {
                this.UsingContainersPropMatcher=UsingContainersPropMatcher;
                this.SizeAttributesPropMatcher=SizeAttributesPropMatcher;
            }
            private ISeqMatcher<Db2DatabaseContainer> UsingContainersPropMatcher;
            private OptionMatcher SizeAttributesPropMatcher;
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is DB2.Sql.Ast.Db2ManagedByDatabase c)
                {
                    bs=new MatchResult(true);
                    // Matches the whole UsingContainers list starting at index 0. A failure
                    // returns straight away and SizeAttributes is skipped.
                    var bss = this.UsingContainersPropMatcher.Match(0, c.UsingContainers);
                    if (!bss.Success) return bss;
                    bs=bs.Combine(bss);
                    // SizeAttributes follows the presence rule: both present goes to the inner
                    // matcher, both absent succeeds, and any mismatch fails.
                    if (c.SizeAttributes.HasValue && this.SizeAttributesPropMatcher.Specified)
                    {
                        bss = this.SizeAttributesPropMatcher.Matcher.MatchCompound(c.SizeAttributes.Value);
                    }
                    else if (!c.SizeAttributes.HasValue && !this.SizeAttributesPropMatcher.Specified)
                    {
                        bss = new MatchResult(true);
                    }
                    else
                    {
                        bss = MatchResult.Fail;
                    }
                    if (!bss.Success) return bss;
                    bs=bs.Combine(bss);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is DB2.Sql.Ast.Db2ManagedByDatabase c)
                {
                    // Each way the sequence matcher can match the container list, starting from
                    // index 0, becomes the starting result for the SizeAttributes step.
                    foreach(var x0 in this.UsingContainersPropMatcher.MultiMatch(0, c.UsingContainers, bs, ctxt))
                    {
                        bs = x0;
                        IEnumerable<IMatchResult> x1;
                        if (c.SizeAttributes.HasValue && this.SizeAttributesPropMatcher.Specified)
                        {
                            x1=this.SizeAttributesPropMatcher.Matcher.MultiMatchCompound(c.SizeAttributes.Value, bs, ctxt);
                        }
                        else if (!c.SizeAttributes.HasValue && !this.SizeAttributesPropMatcher.Specified)
                        {
                            x1=MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
            
                            // A SizeAttributes presence mismatch stops the entire enumeration, not
                            // just the current container result.
                            yield break;
                        }
                        foreach(var x2 in x1)
                        {
                            bs = x2;
                            yield return bs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes the UsingContainers sequence pattern and the SizeAttributes option pattern,
            /// joined by "&amp;", in the same order Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append(@"Db2ManagedByDatabase _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.UsingContainers` :");
                this.UsingContainersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SizeAttributes` :");
                this.SizeAttributesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }

        /// <summary>
        /// Matches Db2ManagedBySystem nodes. Their only property, Containers, is a list handled by
        /// a sequence matcher for Db2SystemContainer items.
        /// </summary>
        public class Db2ManagedBySystemMatcher : BaseTypeMatcher
        {
            public Db2ManagedBySystemMatcher(ISeqMatcher<Db2SystemContainer> ContainersPropMatcher)
            {
                this.ContainersPropMatcher=ContainersPropMatcher;
            }
            private ISeqMatcher<Db2SystemContainer> ContainersPropMatcher;
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is DB2.Sql.Ast.Db2ManagedBySystem c)
                {
                    bs=new MatchResult(true);
                    // The whole match rests on the container list matching from index 0. A failure
                    // is returned as the sequence matcher gave it.
                    var bss = this.ContainersPropMatcher.Match(0, c.Containers);
                    if (!bss.Success) return bss;
                    bs=bs.Combine(bss);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is DB2.Sql.Ast.Db2ManagedBySystem c)
                {
                    // Yields each result the sequence matcher produces for Containers, each built
                    // on currBs. An empty result set from it means the node yields nothing.
                    foreach(var x0 in this.ContainersPropMatcher.MultiMatch(0, c.Containers, bs, ctxt))
                    {
                        bs = x0;
                        yield return bs;
                    }
                }
            }
            
            /// <summary>
            /// Writes "(Db2ManagedBySystem _: ((@`_.Containers` :" followed by the sequence
            /// matcher's text, then three closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append(@"Db2ManagedBySystem _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Containers` :");
                this.ContainersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }

        /// <summary>
        /// Matches Db2Maxsize nodes. Size is a two-way union, checked with a ChoiceMatcher, and
        /// SizeKind is an optional atom.
        /// </summary>
        public class Db2MaxsizeMatcher : BaseTypeMatcher
        {
            public Db2MaxsizeMatcher(ChoiceMatcher SizePropMatcher, OptionMatcher SizeKindPropMatcher)
            {
                this.SizePropMatcher=SizePropMatcher;
                this.SizeKindPropMatcher=SizeKindPropMatcher;
            }
            private ChoiceMatcher SizePropMatcher;
            private OptionMatcher SizeKindPropMatcher;
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is DB2.Sql.Ast.Db2Maxsize c)
                {
                    bs=new MatchResult(true);
                    IMatchResult bss;
                    // The node's union tag must equal the Kind the ChoiceMatcher was built for.
                    // For example, a node holding alternative 2 fails against a matcher built for
                    // alternative 1 without any inner matching.
                    if (c.Size.Kind==this.SizePropMatcher.Kind)
                    {
                        // Kind 1 holds a compound (Value1), so it goes through MatchCompound; Kind
                        // 2 holds an atom (Value2), so it goes through MatchAtom. Any other tag
                        // fails even when the Kinds are equal.
                        if (c.Size.Kind==1)
                        {
                            bss = this.SizePropMatcher.Matcher.MatchCompound(c.Size.Value1);
                        }
                        else if (c.Size.Kind==2)
                        {
                            bss = this.SizePropMatcher.Matcher.MatchAtom(c.Size.Value2);
                        }
                        else
                        {
                            bss = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        bss = MatchResult.Fail;
                    }
                    if (!bss.Success) return bss;
                    bs=bs.Combine(bss);
                    // SizeKind is checked only after Size succeeds, and it follows the usual
                    // presence rule for optional properties.
                    if (c.SizeKind.HasValue && this.SizeKindPropMatcher.Specified)
                    {
                        bss = this.SizeKindPropMatcher.Matcher.MatchAtom(c.SizeKind.Value);
                    }
                    else if (!c.SizeKind.HasValue && !this.SizeKindPropMatcher.Specified)
                    {
                        bss = new MatchResult(true);
                    }
                    else
                    {
                        bss = MatchResult.Fail;
                    }
                    if (!bss.Success) return bss;
                    bs=bs.Combine(bss);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is DB2.Sql.Ast.Db2Maxsize c)
                {
                    // A Kind mismatch skips the whole block, so the method yields nothing and Size
                    // never reaches the inner matcher.
                    if (c.Size.Kind==this.SizePropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> x0;
                        if (c.Size.Kind==1)
                        {
                            x0=this.SizePropMatcher.Matcher.MultiMatchCompound(c.Size.Value1, bs, ctxt);
                        }
                        else if (c.Size.Kind==2)
                        {
                            x0=this.SizePropMatcher.Matcher.MultiMatchAtom(c.Size.Value2, bs, ctxt);
                        }
                        else
                        {
            
                            // Kinds that agree but are neither 1 nor 2 end the enumeration without
                            // a result.
                            yield break;
                        }
                        foreach(var x1 in x0)
                        {
                            bs = x1;
                            IEnumerable<IMatchResult> x2;
                            // Each Size result starts the SizeKind step. A missing SizeKind on
                            // both sides passes that result straight through as the single
                            // element.
                            if (c.SizeKind.HasValue && this.SizeKindPropMatcher.Specified)
                            {
                                x2=this.SizeKindPropMatcher.Matcher.MultiMatchAtom(c.SizeKind.Value, bs, ctxt);
                            }
                            else if (!c.SizeKind.HasValue && !this.SizeKindPropMatcher.Specified)
                            {
                                x2=MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                
                                yield break;
                            }
                            foreach(var x3 in x2)
                            {
                                bs = x3;
                                yield return bs;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes the ChoiceMatcher's pattern for Size and the OptionMatcher's pattern for
            /// SizeKind, joined by "&amp;".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append(@"Db2Maxsize _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Size` :");
                this.SizePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SizeKind` :");
                this.SizeKindPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }

        /// <summary>
        /// Matches Db2OnDBPartitionsClause nodes by their Keyword atom and their list of
        /// Db2FromNToM partition ranges. Both properties are required.
        /// </summary>
        public class Db2OnDBPartitionsClauseMatcher : BaseTypeMatcher
        {
            public Db2OnDBPartitionsClauseMatcher(IMatcher KeywordPropMatcher, ISeqMatcher<Db2FromNToM> PartitionsPropMatcher)
            {
                this.KeywordPropMatcher=KeywordPropMatcher;
                this.PartitionsPropMatcher=PartitionsPropMatcher;
            }
            private IMatcher KeywordPropMatcher;
            private ISeqMatcher<Db2FromNToM> PartitionsPropMatcher;
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is DB2.Sql.Ast.Db2OnDBPartitionsClause c)
                {
                    bs=new MatchResult(true);
                    // The keyword is checked before the partition list, so a keyword mismatch
                    // returns without touching the partitions.
                    var bss = this.KeywordPropMatcher.MatchAtom(c.Keyword);
                    if (!bss.Success) return bss;
                    bs=bs.Combine(bss);
                    // bss is reused for the partition list, matched from index 0. Its success is
                    // combined on top of the keyword result.
                    bss = this.PartitionsPropMatcher.Match(0, c.Partitions);
                    if (!bss.Success) return bss;
                    bs=bs.Combine(bss);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is DB2.Sql.Ast.Db2OnDBPartitionsClause c)
                {
                    // Nested loops yield the cross product: for each keyword result, every
                    // partition-list result built from it. For example, one keyword result and
                    // three list results give three results.
                    foreach(var x0 in this.KeywordPropMatcher.MultiMatchAtom(c.Keyword, bs, ctxt))
                    {
                        bs = x0;
                        foreach(var x1 in this.PartitionsPropMatcher.MultiMatch(0, c.Partitions, bs, ctxt))
                        {
                            bs = x1;
                            yield return bs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes the Keyword pattern and then the Partitions sequence pattern, joined by
            /// "&amp;", inside the Db2OnDBPartitionsClause wrapper.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append(@"Db2OnDBPartitionsClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Partitions` :");
                this.PartitionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }

        /// <summary>
        /// Matches Db2Overhead nodes by a single union property, MillsecondsOrInherit, checked with
        /// a ChoiceMatcher.
        /// </summary>
        public class Db2OverheadMatcher : BaseTypeMatcher
        {
            public Db2OverheadMatcher(ChoiceMatcher MillsecondsOrInheritPropMatcher)
            {
                this.MillsecondsOrInheritPropMatcher=MillsecondsOrInheritPropMatcher;
            }
            private ChoiceMatcher MillsecondsOrInheritPropMatcher;
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is DB2.Sql.Ast.Db2Overhead c)
                {
                    bs=new MatchResult(true);
                    IMatchResult bss;
                    // As in Db2MaxsizeMatcher, the node's union tag must equal the matcher's Kind
                    // before any inner matching happens.
                    if (c.MillsecondsOrInherit.Kind==this.MillsecondsOrInheritPropMatcher.Kind)
                    {
                        if (c.MillsecondsOrInherit.Kind==1)
                        {
                            // Here alternative 1 is an atom and alternative 2 is a compound, the
                            // reverse of Db2Maxsize. This is why each union type needs its own
                            // dispatch.
                            bss = this.MillsecondsOrInheritPropMatcher.Matcher.MatchAtom(c.MillsecondsOrInherit.Value1);
                        }
                        else if (c.MillsecondsOrInherit.Kind==2)
                        {
                            bss = this.MillsecondsOrInheritPropMatcher.Matcher.MatchCompound(c.MillsecondsOrInherit.Value2);
                        }
                        else
                        {
                            bss = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        bss = MatchResult.Fail;
                    }
                    if (!bss.Success) return bss;
                    bs=bs.Combine(bss);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is DB2.Sql.Ast.Db2Overhead c)
                {
                    // A Kind mismatch leaves the method without yielding, which the caller sees as
                    // no match.
                    if (c.MillsecondsOrInherit.Kind==this.MillsecondsOrInheritPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> x0;
                        if (c.MillsecondsOrInherit.Kind==1)
                        {
                            x0=this.MillsecondsOrInheritPropMatcher.Matcher.MultiMatchAtom(c.MillsecondsOrInherit.Value1, bs, ctxt);
                        }
                        else if (c.MillsecondsOrInherit.Kind==2)
                        {
                            x0=this.MillsecondsOrInheritPropMatcher.Matcher.MultiMatchCompound(c.MillsecondsOrInherit.Value2, bs, ctxt);
                        }
                        else
                        {
            
                            // A tag other than 1 or 2 yields nothing.
                            yield break;
                        }
                        foreach(var x1 in x0)
                        {
                            bs = x1;
                            yield return bs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes "(Db2Overhead _: ((@`_.MillsecondsOrInherit` :" followed by the
            /// ChoiceMatcher's text, then three closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append(@"Db2Overhead _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.MillsecondsOrInherit` :");
                this.MillsecondsOrInheritPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }

        /// <summary>
        /// Matches Db2PageSizeClause nodes. Size is required and matched as a compound by a plain
        /// IMatcher, while SizeKind is optional.
        /// </summary>
        public class Db2PageSizeClauseMatcher : BaseTypeMatcher
        {
            public Db2PageSizeClauseMatcher(IMatcher SizePropMatcher, OptionMatcher SizeKindPropMatcher)
            {
                this.SizePropMatcher=SizePropMatcher;
                this.SizeKindPropMatcher=SizeKindPropMatcher;
            }
            private IMatcher SizePropMatcher;
            private OptionMatcher SizeKindPropMatcher;
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is DB2.Sql.Ast.Db2PageSizeClause c)
                {
                    bs=new MatchResult(true);
                    // Size has no presence check and always goes to the sub-matcher. Only SizeKind
                    // goes through the present-or-absent rule below.
                    var bss = this.SizePropMatcher.MatchCompound(c.Size);
                    if (!bss.Success) return bss;
                    bs=bs.Combine(bss);
                    // A present SizeKind against an unspecified pattern fails, and so does the
                    // reverse. Both absent succeeds without calling any matcher.
                    if (c.SizeKind.HasValue && this.SizeKindPropMatcher.Specified)
                    {
                        bss = this.SizeKindPropMatcher.Matcher.MatchAtom(c.SizeKind.Value);
                    }
                    else if (!c.SizeKind.HasValue && !this.SizeKindPropMatcher.Specified)
                    {
                        bss = new MatchResult(true);
                    }
                    else
                    {
                        bss = MatchResult.Fail;
                    }
                    if (!bss.Success) return bss;
                    bs=bs.Combine(bss);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is DB2.Sql.Ast.Db2PageSizeClause c)
                {
                    // Each way Size matches becomes the starting result for the SizeKind step, and
                    // every combined result is yielded.
                    foreach(var x0 in this.SizePropMatcher.MultiMatchCompound(c.Size, bs, ctxt))
                    {
                        bs = x0;
                        IEnumerable<IMatchResult> x1;
                        if (c.SizeKind.HasValue && this.SizeKindPropMatcher.Specified)
                        {
                            x1=this.SizeKindPropMatcher.Matcher.MultiMatchAtom(c.SizeKind.Value, bs, ctxt);
                        }
                        else if (!c.SizeKind.HasValue && !this.SizeKindPropMatcher.Specified)
                        {
                            x1=MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
            
                            // A SizeKind presence mismatch ends the sequence before anything is
                            // yielded, since the check is the same on every outer pass.
                            yield break;
                        }
                        foreach(var x2 in x1)
                        {
                            bs = x2;
                            yield return bs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes the Size and SizeKind sub-patterns joined by "&amp;", in the same order Match
            /// checks the properties.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append(@"Db2PageSizeClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Size` :");
                this.SizePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SizeKind` :");
                this.SizeKindPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }

        public partial class Db2PrefetchSizeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A ChoiceMatcher, the kind of sub-matcher the other matchers here use for two-way
            /// union properties, where the node's Kind tag is compared first.
            /// </summary>
            private ChoiceMatcher NumberOfPagesOrAutomaticPropMatcher;
            /// <summary>
            /// An OptionMatcher, whose Specified flag the other matchers here compare against the
            /// property's HasValue before matching.
            /// </summary>
            private OptionMatcher SizeKindPropMatcher;
            
        }

    }
}
