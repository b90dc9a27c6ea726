/*
 * Holds the matcher for OraMoveTableClause nodes and the fields and constructor of the matcher for
 * OraMoveTablePartitionClause nodes. The move-table matcher tests four optional properties,
 * Online, SegmentAttributes, Compression and Parallel, each through an option matcher whose
 * Specified flag must agree with whether the node has the value. Match walks the four in that
 * order and returns the first failure. MultiMatchCompound nests four iterators so every binding
 * from one property seeds the next, yielding the full combinations. GenerateMatchinePattern writes
 * the four clauses as text.
 */
#pragma warning disable 1591
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using SqlSeq = Zenletia.Common.AST.ISequence<Miberia.AnsiSql.AST.SqlClause>;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        // -----------------------------------------------------------------------

            public class OraMoveTableClauseMatcher : BaseTypeMatcher
            {

                /// <summary>
                /// Each option matcher's Specified flag states whether the pattern expects the
                /// property to be present, and its Matcher tests the value when it is.
                /// </summary>
                private OptionMatcher OnlinePropMatcher;
                private OptionMatcher SegmentAttributesPropMatcher;
                private OptionMatcher CompressionPropMatcher;
                private OptionMatcher ParallelPropMatcher;

                public OraMoveTableClauseMatcher(OptionMatcher OnlinePropMatcher, OptionMatcher SegmentAttributesPropMatcher,
                OptionMatcher CompressionPropMatcher, OptionMatcher ParallelPropMatcher)
                {
                    this.OnlinePropMatcher = OnlinePropMatcher;
                    this.SegmentAttributesPropMatcher = SegmentAttributesPropMatcher;
                    this.CompressionPropMatcher = CompressionPropMatcher;
                    this.ParallelPropMatcher = ParallelPropMatcher;
                }

                /// <summary>
                /// Starts from an empty success and folds in one result per property. The four
                /// checks follow the same three-way rule and differ only in that Online is matched
                /// as an atom and the rest as compounds.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult result;
                    if (compound is OraMoveTableClause)
                    {
                        var moveTableClause = (OraMoveTableClause)compound;
                        result = new MatchResult(true);
                        IMatchResult tmp;
                        // Worked cases: if the node has Online and the pattern specifies it, the
                        // value is matched. If the node lacks Online and the pattern leaves it
                        // unspecified, the step succeeds. If the node has Online but the pattern
                        // does not specify it, or the reverse, the step fails.
                        if (moveTableClause.Online.HasValue && this.OnlinePropMatcher.Specified)
                        {
                            tmp = this.OnlinePropMatcher.Matcher.MatchAtom(moveTableClause.Online.Value);
                        }
                        else if (!moveTableClause.Online.HasValue && !this.OnlinePropMatcher.Specified)
                        {
                            tmp = new MatchResult(true);
                        }
                        else
                        {
                            tmp = MatchResult.Fail;
                        }
                        if (!tmp.Success)
                        {
                            // The early return stops later properties from being evaluated, so a
                            // mismatch on Online means SegmentAttributes, Compression and Parallel
                            // are never looked at.
                            return tmp;
                        }
                        result = result.Combine(tmp);
                        // SegmentAttributes follows the same presence rule, with its value matched
                        // as a compound.
                        if (moveTableClause.SegmentAttributes.HasValue && this.SegmentAttributesPropMatcher.Specified)
                        {
                            tmp = this.SegmentAttributesPropMatcher.Matcher.MatchCompound(moveTableClause.SegmentAttributes.Value);
                        }
                        else if (!moveTableClause.SegmentAttributes.HasValue && !this.SegmentAttributesPropMatcher.Specified)
                        {
                            tmp = new MatchResult(true);
                        }
                        else
                        {
                            tmp = MatchResult.Fail;
                        }
                        if (!tmp.Success)
                        {
                            return tmp;
                        }
                        result = result.Combine(tmp);
                        // Compression repeats the rule exactly; only the property read changes.
                        if (moveTableClause.Compression.HasValue && this.CompressionPropMatcher.Specified)
                        {
                            tmp = this.CompressionPropMatcher.Matcher.MatchCompound(moveTableClause.Compression.Value);
                        }
                        else if (!moveTableClause.Compression.HasValue && !this.CompressionPropMatcher.Specified)
                        {
                            tmp = new MatchResult(true);
                        }
                        else
                        {
                            tmp = MatchResult.Fail;
                        }
                        if (!tmp.Success)
                        {
                            return tmp;
                        }
                        result = result.Combine(tmp);
                        // Parallel, the last property, is combined into the result before that
                        // result is returned.
                        if (moveTableClause.Parallel.HasValue && this.ParallelPropMatcher.Specified)
                        {
                            tmp = this.ParallelPropMatcher.Matcher.MatchCompound(moveTableClause.Parallel.Value);
                        }
                        else if (!moveTableClause.Parallel.HasValue && !this.ParallelPropMatcher.Specified)
                        {
                            tmp = new MatchResult(true);
                        }
                        else
                        {
                            tmp = MatchResult.Fail;
                        }
                        if (!tmp.Success)
                        {
                            return tmp;
                        }
                        result = result.Combine(tmp);
                    }
                    else
                    {
                        // A node that is not an OraMoveTableClause fails without consulting any
                        // option matcher.
                        result = MatchResult.Fail;
                    }
                    return result;
                }

                /// <summary>
                /// Enumerates every binding set that satisfies all four properties, trying them in
                /// the same order as Match. For example, suppose Online yields two bindings,
                /// SegmentAttributes and Compression are absent on both sides, and Parallel yields
                /// three bindings for each: six results come out. A node of another type yields
                /// nothing.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var currentBindings = currBs;
                    if (compound is OraMoveTableClause)
                    {
                        var moveTableClause = (OraMoveTableClause)compound;
                        // Each property gets its own iterator variable, chosen per pass from the
                        // three-way presence test.
                        IEnumerable<IMatchResult> onlineIterator;
                        if (moveTableClause.Online.HasValue && this.OnlinePropMatcher.Specified)
                        {
                            onlineIterator = this.OnlinePropMatcher.Matcher.MultiMatchAtom(moveTableClause.Online.Value, currentBindings, ctxt);
                        }
                        else if (!moveTableClause.Online.HasValue && !this.OnlinePropMatcher.Specified)
                        {
                            // When the property is absent on both sides, the current bindings pass
                            // through as a one-element sequence, so the nesting below stays
                            // uniform.
                            onlineIterator = MatchResult.SingleElementSequence(currentBindings);
                        }
                        else
                        {
                            // A presence mismatch on Online ends the enumeration before the first
                            // result.
                            yield break;
                        }
                        foreach (var onlineBinding in onlineIterator)
                        {
                            IEnumerable<IMatchResult> segmentAttributesIterator;
                            // currentBindings is reassigned at the top of each loop body, so every
                            // deeper iterator starts from the binding of the enclosing loop rather
                            // than from what a previous inner pass left behind.
                            currentBindings = onlineBinding;
                            if (moveTableClause.SegmentAttributes.HasValue && this.SegmentAttributesPropMatcher.Specified)
                            {
                                segmentAttributesIterator = this.SegmentAttributesPropMatcher.Matcher.MultiMatchCompound(moveTableClause.SegmentAttributes.Value, currentBindings, ctxt);
                            }
                            else if (!moveTableClause.SegmentAttributes.HasValue && !this.SegmentAttributesPropMatcher.Specified)
                            {
                                segmentAttributesIterator = MatchResult.SingleElementSequence(currentBindings);
                            }
                            else
                            {
                                // This yield break sits inside the Online loop, but its condition
                                // reads only the node and the matcher, so it is decided on the
                                // first pass and ends the whole enumeration before anything is
                                // yielded. The same holds for Compression and Parallel below.
                                yield break;
                            }
                            foreach (var segmentAttributesBinding in segmentAttributesIterator)
                            {
                                IEnumerable<IMatchResult> compressionIterator;
                                currentBindings = segmentAttributesBinding;
                                if (moveTableClause.Compression.HasValue && this.CompressionPropMatcher.Specified)
                                {
                                    compressionIterator = this.CompressionPropMatcher.Matcher.MultiMatchCompound(moveTableClause.Compression.Value, currentBindings, ctxt);
                                }
                                else if (!moveTableClause.Compression.HasValue && !this.CompressionPropMatcher.Specified)
                                {
                                    compressionIterator = MatchResult.SingleElementSequence(currentBindings);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (var compressionBinding in compressionIterator)
                                {
                                    IEnumerable<IMatchResult> parallelIterator;
                                    currentBindings = compressionBinding;
                                    if (moveTableClause.Parallel.HasValue && this.ParallelPropMatcher.Specified)
                                    {
                                        parallelIterator = this.ParallelPropMatcher.Matcher.MultiMatchCompound(moveTableClause.Parallel.Value, currentBindings, ctxt);
                                    }
                                    else if (!moveTableClause.Parallel.HasValue && !this.ParallelPropMatcher.Specified)
                                    {
                                        parallelIterator = MatchResult.SingleElementSequence(currentBindings);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (var parallelBinding in parallelIterator)
                                    {
                                        currentBindings = parallelBinding;
                                        // Only the innermost loop yields, so each result carries
                                        // bindings from all four properties.
                                        yield return currentBindings;
                                    }
                                }
                            }
                        }
                    }
                }


        

                /// <summary>
                /// Emits (OraMoveTableClause _: ((@`_.Online` :A)&amp;(@`_.SegmentAttributes`
                /// :B)&amp;(@`_.Compression` :C)&amp;(@`_.Parallel` :D))), where each letter is
                /// what that option matcher writes.
                /// </summary>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraMoveTableClause _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Online` :");this.OnlinePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.SegmentAttributes` :");this.SegmentAttributesPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Compression` :");this.CompressionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Parallel` :");this.ParallelPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    // Clause order here follows Match, and the & joins require all four clauses to
                    // hold.
                    builder.Append(")");
                    builder.Append(")");
                }
            }

        // -----------------------------------------------------------------------

            public partial class OraMoveTablePartitionClauseMatcher : BaseTypeMatcher
            {

                /// <summary>
                /// PartitionName goes through a plain matcher, Options through a sequence matcher
                /// over SqlClause elements, and Online through an option matcher.
                /// </summary>
                private IMatcher PartitionNamePropMatcher;
                private ISeqMatcher<Miberia.AnsiSql.AST.SqlClause> OptionsPropMatcher;
                private OptionMatcher OnlinePropMatcher;

                /// <summary>
                /// The constructor only stores the three matchers; no matching is done here.
                /// </summary>
                public OraMoveTablePartitionClauseMatcher(IMatcher PartitionNamePropMatcher,
                ISeqMatcher<Miberia.AnsiSql.AST.SqlClause> OptionsPropMatcher, OptionMatcher OnlinePropMatcher)
                {
                    this.PartitionNamePropMatcher = PartitionNamePropMatcher;
                    this.OptionsPropMatcher = OptionsPropMatcher;
                    this.OnlinePropMatcher = OnlinePropMatcher;
                }
            }

        // -----------------------------------------------------------------------

    }
}
