/*
 * Matches Dtsx output nodes of the syntax tree against patterns built from per-property matchers,
 * and writes those patterns as text. The output matcher walks a DtsxOutput's properties in a fixed
 * order. It passes the current match result from each property's matcher into the next, so every
 * result it yields has passed all of them. The properties and columns matchers hand their whole
 * list to one sequence matcher, starting at index 0. Each GenerateMatchinePattern writes its
 * properties in the same order as its matcher checks them, and the column matcher's constructor
 * only stores its eighteen per-property matchers.
 */
#nullable enable
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;

using Zenletia.Common.AST;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;

using Snowflake.SnowConvert.Dtsx.AST.AMG;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public partial class DtsxOutputMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Lazily yields every way the DtsxOutput can match, as a depth-first search. Each
            /// property level enumerates the alternatives its matcher produces from the level
            /// above, and only the innermost level yields. Counts multiply across levels: if RefId
            /// gives two results, Name gives three for each, and every later property gives one,
            /// six results come out. Nothing runs until the caller enumerates the sequence, and a
            /// compound that is not a DtsxOutput yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // bs carries the accumulated result downward; each level overwrites it with its
                // own alternative before going deeper, so a deeper level always starts from the
                // results of the levels above it.
                var bs = currBs;
                // Every property access sits behind this type test; any other compound type falls
                // through to the end of the iterator and produces an empty sequence.
                if (compound is DtsxOutput c)
                {
                    // RefId is matched with no HasValue check, so the node's RefId is always
                    // handed to its matcher and RefIdPropMatcher is used directly, without
                    // Specified or Matcher.
                    foreach (var bs_RefId in RefIdPropMatcher.MultiMatchCompound(c.RefId, bs, ctxt))
                    {
                        // bs is reset from the loop variable on each pass, so a later RefId
                        // alternative never sees results left over from an earlier inner pass.
                        bs = bs_RefId;
                        // Each optional property chooses its sequence in one of three ways. A
                        // present value with a specified matcher goes to the inner matcher. An
                        // absent value with an unspecified matcher passes the current result
                        // through unchanged. Any other pairing is a mismatch.
                        IEnumerable<IMatchResult> seq_Name;
                        if (c.Name.HasValue && NamePropMatcher.Specified)
                        {
                            // The null-forgiving operator assumes Matcher is set whenever
                            // Specified is true; the inner matcher gets the unwrapped value
                            // together with the current result and context.
                            seq_Name = NamePropMatcher.Matcher!.MultiMatchCompound(c.Name.Value, bs, ctxt);
                        }
                        else if (!c.Name.HasValue && !NamePropMatcher.Specified)
                        {
                            // SingleElementSequence continues the chain with exactly one
                            // alternative, the current result, so an absent property neither adds
                            // nor removes combinations.
                            seq_Name = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // yield break ends the whole iterator, not just this level. The test
                            // does not depend on bs, so it is hit the first time this level is
                            // reached, before the innermost level can have yielded anything. A
                            // one-sided Name therefore makes the method yield no results at all.
                            yield break;
                        }
                        // Each Name alternative is tried in turn, and every level below is re-run
                        // from the start for each one; this gives the depth-first order of the
                        // yielded results.
                        foreach (var bs_Name in seq_Name)
                        {
                            // Reassigning the shared bs, rather than passing bs_Name on, keeps one
                            // variable flowing into every nested level; the same pattern repeats
                            // at each level below.
                            bs = bs_Name;
                            IEnumerable<IMatchResult> seq_Description;
                            // Description follows the same three-way rule as Name. An empty
                            // sequence from its matcher prunes only this branch, and control
                            // returns to the next Name alternative.
                            if (c.Description.HasValue && DescriptionPropMatcher.Specified)
                            {
                                seq_Description = DescriptionPropMatcher.Matcher!.MultiMatchCompound(c.Description.Value, bs, ctxt);
                            }
                            else if (!c.Description.HasValue && !DescriptionPropMatcher.Specified)
                            {
                                seq_Description = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // As with Name, a presence mismatch here ends the enumeration with
                                // nothing yielded, because no innermost yield can come before this
                                // check.
                                yield break;
                            }
                            foreach (var bs_Description in seq_Description)
                            {
                                bs = bs_Description;
                                IEnumerable<IMatchResult> seq_HasSideEffects;
                                // HasSideEffects is matched exactly like the properties above it:
                                // the Value goes to the inner matcher's MultiMatchCompound with
                                // the result built so far.
                                if (c.HasSideEffects.HasValue && HasSideEffectsPropMatcher.Specified)
                                {
                                    seq_HasSideEffects = HasSideEffectsPropMatcher.Matcher!.MultiMatchCompound(c.HasSideEffects.Value, bs, ctxt);
                                }
                                else if (!c.HasSideEffects.HasValue && !HasSideEffectsPropMatcher.Specified)
                                {
                                    seq_HasSideEffects = MatchResult.SingleElementSequence(bs);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (var bs_HasSideEffects in seq_HasSideEffects)
                                {
                                    bs = bs_HasSideEffects;
                                    IEnumerable<IMatchResult> seq_Dangling;
                                    // Dangling is checked only after HasSideEffects has produced
                                    // an alternative, so the order of the nesting decides which
                                    // property matchers see which accumulated results.
                                    if (c.Dangling.HasValue && DanglingPropMatcher.Specified)
                                    {
                                        seq_Dangling = DanglingPropMatcher.Matcher!.MultiMatchCompound(c.Dangling.Value, bs, ctxt);
                                    }
                                    else if (!c.Dangling.HasValue && !DanglingPropMatcher.Specified)
                                    {
                                        seq_Dangling = MatchResult.SingleElementSequence(bs);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (var bs_Dangling in seq_Dangling)
                                    {
                                        bs = bs_Dangling;
                                        IEnumerable<IMatchResult> seq_ErrorOrTruncationOperation;
                                        // From here on, each level still receives a result that
                                        // has already passed RefId through Dangling.
                                        if (c.ErrorOrTruncationOperation.HasValue && ErrorOrTruncationOperationPropMatcher.Specified)
                                        {
                                            seq_ErrorOrTruncationOperation = ErrorOrTruncationOperationPropMatcher.Matcher!.MultiMatchCompound(c.ErrorOrTruncationOperation.Value, bs, ctxt);
                                        }
                                        else if (!c.ErrorOrTruncationOperation.HasValue && !ErrorOrTruncationOperationPropMatcher.Specified)
                                        {
                                            seq_ErrorOrTruncationOperation = MatchResult.SingleElementSequence(bs);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (var bs_ErrorOrTruncationOperation in seq_ErrorOrTruncationOperation)
                                        {
                                            bs = bs_ErrorOrTruncationOperation;
                                            IEnumerable<IMatchResult> seq_ErrorRowDisposition;
                                            // ErrorRowDisposition and the TruncationRowDisposition
                                            // level below follow the same three-way rule; an
                                            // unspecified matcher is accepted only when the node
                                            // also lacks the value.
                                            if (c.ErrorRowDisposition.HasValue && ErrorRowDispositionPropMatcher.Specified)
                                            {
                                                seq_ErrorRowDisposition = ErrorRowDispositionPropMatcher.Matcher!.MultiMatchCompound(c.ErrorRowDisposition.Value, bs, ctxt);
                                            }
                                            else if (!c.ErrorRowDisposition.HasValue && !ErrorRowDispositionPropMatcher.Specified)
                                            {
                                                seq_ErrorRowDisposition = MatchResult.SingleElementSequence(bs);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                            foreach (var bs_ErrorRowDisposition in seq_ErrorRowDisposition)
                                            {
                                                bs = bs_ErrorRowDisposition;
                                                IEnumerable<IMatchResult> seq_TruncationRowDisposition;
                                                if (c.TruncationRowDisposition.HasValue && TruncationRowDispositionPropMatcher.Specified)
                                                {
                                                    seq_TruncationRowDisposition = TruncationRowDispositionPropMatcher.Matcher!.MultiMatchCompound(c.TruncationRowDisposition.Value, bs, ctxt);
                                                }
                                                else if (!c.TruncationRowDisposition.HasValue && !TruncationRowDispositionPropMatcher.Specified)
                                                {
                                                    seq_TruncationRowDisposition = MatchResult.SingleElementSequence(bs);
                                                }
                                                else
                                                {
                                                    yield break;
                                                }
                                                foreach (var bs_TruncationRowDisposition in seq_TruncationRowDisposition)
                                                {
                                                    bs = bs_TruncationRowDisposition;
                                                    IEnumerable<IMatchResult> seq_ExclusionGroup;
                                                    // ExclusionGroup is one more level of the same
                                                    // shape. A property added to DtsxOutput needs a
                                                    // level like this, and a clause at the matching
                                                    // position in GenerateMatchinePattern.
                                                    if (c.ExclusionGroup.HasValue && ExclusionGroupPropMatcher.Specified)
                                                    {
                                                        seq_ExclusionGroup = ExclusionGroupPropMatcher.Matcher!.MultiMatchCompound(c.ExclusionGroup.Value, bs, ctxt);
                                                    }
                                                    else if (!c.ExclusionGroup.HasValue && !ExclusionGroupPropMatcher.Specified)
                                                    {
                                                        seq_ExclusionGroup = MatchResult.SingleElementSequence(bs);
                                                    }
                                                    else
                                                    {
                                                        yield break;
                                                    }
                                                    foreach (var bs_ExclusionGroup in seq_ExclusionGroup)
                                                    {
                                                        bs = bs_ExclusionGroup;
                                                        IEnumerable<IMatchResult> seq_SynchronousInputId;
                                                        // A matcher that yields several alternatives here
                                                        // multiplies the number of results by that count,
                                                        // because every level below is enumerated again for
                                                        // each one.
                                                        if (c.SynchronousInputId.HasValue && SynchronousInputIdPropMatcher.Specified)
                                                        {
                                                            seq_SynchronousInputId = SynchronousInputIdPropMatcher.Matcher!.MultiMatchCompound(c.SynchronousInputId.Value, bs, ctxt);
                                                        }
                                                        else if (!c.SynchronousInputId.HasValue && !SynchronousInputIdPropMatcher.Specified)
                                                        {
                                                            seq_SynchronousInputId = MatchResult.SingleElementSequence(bs);
                                                        }
                                                        else
                                                        {
                                                            yield break;
                                                        }
                                                        foreach (var bs_SynchronousInputId in seq_SynchronousInputId)
                                                        {
                                                            bs = bs_SynchronousInputId;
                                                            IEnumerable<IMatchResult> seq_DeleteOutputOnPathDetached;
                                                            // DeleteOutputOnPathDetached works like the levels
                                                            // above; only the property name and its matcher
                                                            // change.
                                                            if (c.DeleteOutputOnPathDetached.HasValue && DeleteOutputOnPathDetachedPropMatcher.Specified)
                                                            {
                                                                seq_DeleteOutputOnPathDetached = DeleteOutputOnPathDetachedPropMatcher.Matcher!.MultiMatchCompound(c.DeleteOutputOnPathDetached.Value, bs, ctxt);
                                                            }
                                                            else if (!c.DeleteOutputOnPathDetached.HasValue && !DeleteOutputOnPathDetachedPropMatcher.Specified)
                                                            {
                                                                seq_DeleteOutputOnPathDetached = MatchResult.SingleElementSequence(bs);
                                                            }
                                                            else
                                                            {
                                                                yield break;
                                                            }
                                                            foreach (var bs_DeleteOutputOnPathDetached in seq_DeleteOutputOnPathDetached)
                                                            {
                                                                bs = bs_DeleteOutputOnPathDetached;
                                                                IEnumerable<IMatchResult> seq_IsErrorOut;
                                                                // IsErrorOut and IsSorted below are matched by
                                                                // whatever matcher was supplied for them; this
                                                                // method adds no rule of its own beyond presence
                                                                // agreement.
                                                                if (c.IsErrorOut.HasValue && IsErrorOutPropMatcher.Specified)
                                                                {
                                                                    seq_IsErrorOut = IsErrorOutPropMatcher.Matcher!.MultiMatchCompound(c.IsErrorOut.Value, bs, ctxt);
                                                                }
                                                                else if (!c.IsErrorOut.HasValue && !IsErrorOutPropMatcher.Specified)
                                                                {
                                                                    seq_IsErrorOut = MatchResult.SingleElementSequence(bs);
                                                                }
                                                                else
                                                                {
                                                                    yield break;
                                                                }
                                                                foreach (var bs_IsErrorOut in seq_IsErrorOut)
                                                                {
                                                                    bs = bs_IsErrorOut;
                                                                    IEnumerable<IMatchResult> seq_IsSorted;
                                                                    if (c.IsSorted.HasValue && IsSortedPropMatcher.Specified)
                                                                    {
                                                                        seq_IsSorted = IsSortedPropMatcher.Matcher!.MultiMatchCompound(c.IsSorted.Value, bs, ctxt);
                                                                    }
                                                                    else if (!c.IsSorted.HasValue && !IsSortedPropMatcher.Specified)
                                                                    {
                                                                        seq_IsSorted = MatchResult.SingleElementSequence(bs);
                                                                    }
                                                                    else
                                                                    {
                                                                        yield break;
                                                                    }
                                                                    foreach (var bs_IsSorted in seq_IsSorted)
                                                                    {
                                                                        bs = bs_IsSorted;
                                                                        IEnumerable<IMatchResult> seq_Properties;
                                                                        // The Properties value is handed to its matcher
                                                                        // whole, like the simpler values; any list matching
                                                                        // is done inside that matcher.
                                                                        if (c.Properties.HasValue && PropertiesPropMatcher.Specified)
                                                                        {
                                                                            seq_Properties = PropertiesPropMatcher.Matcher!.MultiMatchCompound(c.Properties.Value, bs, ctxt);
                                                                        }
                                                                        else if (!c.Properties.HasValue && !PropertiesPropMatcher.Specified)
                                                                        {
                                                                            seq_Properties = MatchResult.SingleElementSequence(bs);
                                                                        }
                                                                        else
                                                                        {
                                                                            yield break;
                                                                        }
                                                                        foreach (var bs_Properties in seq_Properties)
                                                                        {
                                                                            bs = bs_Properties;
                                                                            IEnumerable<IMatchResult> seq_OutputColumns;
                                                                            // OutputColumns is also passed whole to its matcher,
                                                                            // which returns zero or more alternatives for the
                                                                            // column collection.
                                                                            if (c.OutputColumns.HasValue && OutputColumnsPropMatcher.Specified)
                                                                            {
                                                                                seq_OutputColumns = OutputColumnsPropMatcher.Matcher!.MultiMatchCompound(c.OutputColumns.Value, bs, ctxt);
                                                                            }
                                                                            else if (!c.OutputColumns.HasValue && !OutputColumnsPropMatcher.Specified)
                                                                            {
                                                                                seq_OutputColumns = MatchResult.SingleElementSequence(bs);
                                                                            }
                                                                            else
                                                                            {
                                                                                yield break;
                                                                            }
                                                                            foreach (var bs_OutputColumns in seq_OutputColumns)
                                                                            {
                                                                                bs = bs_OutputColumns;
                                                                                IEnumerable<IMatchResult> seq_ExternalMetadataColumns;
                                                                                // ExternalMetadataColumns is the last property
                                                                                // checked; a result reaches the yield only after
                                                                                // passing this level too.
                                                                                if (c.ExternalMetadataColumns.HasValue && ExternalMetadataColumnsPropMatcher.Specified)
                                                                                {
                                                                                    seq_ExternalMetadataColumns = ExternalMetadataColumnsPropMatcher.Matcher!.MultiMatchCompound(c.ExternalMetadataColumns.Value, bs, ctxt);
                                                                                }
                                                                                else if (!c.ExternalMetadataColumns.HasValue && !ExternalMetadataColumnsPropMatcher.Specified)
                                                                                {
                                                                                    seq_ExternalMetadataColumns = MatchResult.SingleElementSequence(bs);
                                                                                }
                                                                                else
                                                                                {
                                                                                    yield break;
                                                                                }
                                                                                foreach (var bs_ExternalMetadataColumns in seq_ExternalMetadataColumns)
                                                                                {
                                                                                    bs = bs_ExternalMetadataColumns;
                                                                                    // The only yield point. It emits the result produced
                                                                                    // by the final level, which has been threaded
                                                                                    // through all sixteen property levels above.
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
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }

            /// <summary>
            /// Writes the pattern as text: the node type bound to _, then one @`_.Prop` : clause
            /// per property, each in parentheses and joined by &amp;. If the two property matchers
            /// wrote A and B, the output would be (DtsxOutput _: ((@`_.RefId` :A)&amp;(@`_.Name`
            /// :B))). The order matches MultiMatchCompound, and each property matcher appends its
            /// own text straight into the same builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // This outer parenthesis pairs with the last Append, and the one opened by ": ("
                // pairs with the second to last, so both closing calls must stay when clauses are
                // added or removed.
                builder.Append("(");
                builder.Append("DtsxOutput _");
                builder.Append(": (");
                builder.Append("(");
                // Each clause opens its own parenthesis before the label and closes it after the
                // property matcher writes, which keeps a nested pattern inside its own clause.
                builder.Append("@`_.RefId` :");
                RefIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // & appears only between clauses, never after the last one; a new property needs a
                // separator plus its own open, label, matcher and close.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                // Optional properties are written whether or not their matcher is specified; the
                // text for an unspecified one comes from that matcher's own
                // GenerateMatchinePattern.
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Description` :");
                DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.HasSideEffects` :");
                HasSideEffectsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Dangling` :");
                DanglingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ErrorOrTruncationOperation` :");
                ErrorOrTruncationOperationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ErrorRowDisposition` :");
                ErrorRowDispositionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TruncationRowDisposition` :");
                TruncationRowDispositionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExclusionGroup` :");
                ExclusionGroupPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SynchronousInputId` :");
                SynchronousInputIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DeleteOutputOnPathDetached` :");
                DeleteOutputOnPathDetachedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IsErrorOut` :");
                IsErrorOutPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IsSorted` :");
                IsSortedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Properties` :");
                PropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OutputColumns` :");
                OutputColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExternalMetadataColumns` :");
                // ExternalMetadataColumns is the final clause, so no & follows it.
                ExternalMetadataColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the group opened by ": (".
                builder.Append(")");
                // Closes the outermost parenthesis from the start of the method.
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a DtsxOutputProperties node by running one sequence matcher over its Properties
        /// list. It offers a single-answer Match and a lazy MultiMatchCompound that can yield
        /// several alternatives.
        /// </summary>
        public class DtsxOutputPropertiesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the whole list of DtsxProperty items, set once in the
            /// constructor.
            /// </summary>
            ISeqMatcher<DtsxProperty> PropertiesPropMatcher;

            public DtsxOutputPropertiesMatcher(ISeqMatcher<DtsxProperty> PropertiesPropMatcher)
                : base()
            {
                // The parameter has the field's name, so this. is needed to assign the field
                // rather than the parameter to itself.
                this.PropertiesPropMatcher = PropertiesPropMatcher;
            }

            /// <summary>
            /// Returns one result: success combined with the list match, the sequence matcher's own
            /// failing result, or MatchResult.Fail when the compound is another type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult matchResult;
                if (compound is DtsxOutputProperties c)
                {
                    // Starts from a bare success so that Combine has a base to merge the list
                    // result into.
                    matchResult = new MatchResult(true);
                    // Index 0 starts the sequence match at the first element of the list.
                    IMatchResult ires = PropertiesPropMatcher.Match(0, c.Properties);
                    if (!ires.Success)
                    {
                        // Returning the failing result itself, rather than MatchResult.Fail,
                        // passes on whatever the sequence matcher recorded about the failure.
                        return ires;
                    }
                    matchResult = matchResult.Combine(ires);
                }
                else
                {
                    // A compound of any other type fails at once, without the sequence matcher
                    // being called.
                    matchResult = MatchResult.Fail;
                }

                return matchResult;
            }
            /// <summary>
            /// Unlike Match, this passes the caller's currBs into the sequence matcher and yields
            /// each alternative it produces, so one list can match in several ways. A compound of
            /// another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is DtsxOutputProperties c)
                {
                    foreach (var bs_Properties in PropertiesPropMatcher.MultiMatch(0, c.Properties, bs, ctxt))
                    {
                        bs = bs_Properties;
                        // bs is set just before each yield, so this yields each bs_Properties
                        // unchanged.
                        yield return bs;
                    }
                }

            }

            /// <summary>
            /// Writes (DtsxOutputProperties _: ((@`_.Properties` :P))), where P is the text the
            /// sequence matcher appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DtsxOutputProperties _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Properties` :");
                PropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Same shape as DtsxOutputPropertiesMatcher, applied to the Columns list of a
        /// DtsxOutputColumns node whose items are DtsxOutputColumn.
        /// </summary>
        public class DtsxOutputColumnsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the Columns list, fixed at construction.
            /// </summary>
            ISeqMatcher<DtsxOutputColumn> ColumnsPropMatcher;

            public DtsxOutputColumnsMatcher(ISeqMatcher<DtsxOutputColumn> ColumnsPropMatcher)
                : base()
            {
                // this. separates the field from the parameter of the same name.
                this.ColumnsPropMatcher = ColumnsPropMatcher;
            }

            /// <summary>
            /// Single-answer match: a type mismatch gives MatchResult.Fail, and a failed list match
            /// returns the sequence matcher's own result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult matchResult;
                if (compound is DtsxOutputColumns c)
                {
                    matchResult = new MatchResult(true);
                    // Matching starts at index 0, the first column.
                    IMatchResult ires = ColumnsPropMatcher.Match(0, c.Columns);
                    if (!ires.Success)
                    {
                        // Returns early so the failing result is not combined into the success
                        // base.
                        return ires;
                    }
                    matchResult = matchResult.Combine(ires);
                }
                else
                {
                    // Any non-DtsxOutputColumns compound fails without the Columns matcher being
                    // called.
                    matchResult = MatchResult.Fail;
                }

                return matchResult;
            }
            /// <summary>
            /// Yields each way the Columns list can match from index 0, starting from currBs. An
            /// empty sequence from the matcher, or a compound of another type, yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is DtsxOutputColumns c)
                {
                    foreach (var bs_Columns in ColumnsPropMatcher.MultiMatch(0, c.Columns, bs, ctxt))
                    {
                        bs = bs_Columns;
                        // Each alternative is passed through as produced; no extra check is made
                        // at this level.
                        yield return bs;
                    }
                }

            }

            /// <summary>
            /// Writes (DtsxOutputColumns _: ((@`_.Columns` :C))), where C is the text the Columns
            /// sequence matcher appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DtsxOutputColumns _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                // The sequence matcher writes its pattern into the same builder, between the label
                // and the closing parenthesis.
                ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        public partial class DtsxOutputColumnMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// RefId and LineageId are held as plain IMatcher, and the other sixteen properties as
            /// OptionMatcher.
            /// </summary>
            IMatcher RefIdPropMatcher;
            OptionMatcher NamePropMatcher;
            OptionMatcher DescriptionPropMatcher;
            OptionMatcher MappedColumnIdPropMatcher;
            OptionMatcher ErrorOrTruncationOperationPropMatcher;
            OptionMatcher ErrorRowDispositionPropMatcher;
            OptionMatcher TruncationRowDispositionPropMatcher;
            OptionMatcher ExternalMetadataColumnIdPropMatcher;
            /// <summary>
            /// LineageId is declared among the OptionMatcher fields but, like RefId, has the plain
            /// IMatcher type.
            /// </summary>
            IMatcher LineageIdPropMatcher;
            OptionMatcher PrecisionPropMatcher;
            OptionMatcher ScalePropMatcher;
            OptionMatcher LengthPropMatcher;
            OptionMatcher DataTypePropMatcher;
            OptionMatcher CodePagePropMatcher;
            OptionMatcher SortKeyPositionPropMatcher;
            OptionMatcher ComparisonFlagsPropMatcher;
            OptionMatcher SpecialFlagsPropMatcher;
            OptionMatcher PropertiesPropMatcher;

            /// <summary>
            /// Takes one matcher per property, in field declaration order, and only stores them. No
            /// argument is checked, so a null is kept as given.
            /// </summary>
            public DtsxOutputColumnMatcher(IMatcher RefIdPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher MappedColumnIdPropMatcher, OptionMatcher ErrorOrTruncationOperationPropMatcher, OptionMatcher ErrorRowDispositionPropMatcher, OptionMatcher TruncationRowDispositionPropMatcher, OptionMatcher ExternalMetadataColumnIdPropMatcher, IMatcher LineageIdPropMatcher, OptionMatcher PrecisionPropMatcher, OptionMatcher ScalePropMatcher, OptionMatcher LengthPropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher CodePagePropMatcher, OptionMatcher SortKeyPositionPropMatcher, OptionMatcher ComparisonFlagsPropMatcher, OptionMatcher SpecialFlagsPropMatcher, OptionMatcher PropertiesPropMatcher)
                : base()
            {
                // Each parameter has its field's name, so this. is needed on every assignment;
                // without it the parameter would be assigned to itself and the field left unset.
                this.RefIdPropMatcher = RefIdPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.MappedColumnIdPropMatcher = MappedColumnIdPropMatcher;
                this.ErrorOrTruncationOperationPropMatcher = ErrorOrTruncationOperationPropMatcher;
                this.ErrorRowDispositionPropMatcher = ErrorRowDispositionPropMatcher;
                this.TruncationRowDispositionPropMatcher = TruncationRowDispositionPropMatcher;
                this.ExternalMetadataColumnIdPropMatcher = ExternalMetadataColumnIdPropMatcher;
                this.LineageIdPropMatcher = LineageIdPropMatcher;
                this.PrecisionPropMatcher = PrecisionPropMatcher;
                this.ScalePropMatcher = ScalePropMatcher;
                this.LengthPropMatcher = LengthPropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.CodePagePropMatcher = CodePagePropMatcher;
                this.SortKeyPositionPropMatcher = SortKeyPositionPropMatcher;
                this.ComparisonFlagsPropMatcher = ComparisonFlagsPropMatcher;
                this.SpecialFlagsPropMatcher = SpecialFlagsPropMatcher;
                // Properties is the last of the eighteen assignments; the parameter list and the
                // field list follow the same order.
                this.PropertiesPropMatcher = PropertiesPropMatcher;
            }
        }
    }
}
