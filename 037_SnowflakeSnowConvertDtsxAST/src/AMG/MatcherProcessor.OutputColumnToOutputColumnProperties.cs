/*
 * Matches a DtsxOutputColumn tree node, or a DtsxOutputColumnProperties node, against a pattern
 * built from one sub-matcher per property, and can print that pattern back as text. Match gives
 * one yes/no result; MultiMatchCompound lazily lists every way the sub-matchers can bind together.
 * For a column, the same fixed property order is used by Match, MultiMatchCompound and
 * GenerateMatchinePattern: RefId, Name, Description, MappedColumnId, ErrorOrTruncationOperation,
 * ErrorRowDisposition, TruncationRowDisposition, ExternalMetadataColumnId, LineageId, Precision,
 * Scale, Length, DataType, CodePage, SortKeyPosition, ComparisonFlags, SpecialFlags, Properties.
 * RefId and LineageId are always checked directly. Every other property follows a presence rule:
 * it matches only when the node's value and the pattern's matcher are both present or both absent.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Text;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG {
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class DtsxOutputColumnMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Walks the properties in their fixed order and stops at the first failure, returning that
        /// part's failing result rather than a generic one. Each passing part is folded into the
        /// running result with Combine, so the final result holds every part in property order. Any
        /// compound that is not a DtsxOutputColumn yields MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            // The type test also guards the cast on the next line. A node of any other compound
            // type never reaches the property checks.
            if(compound is DtsxOutputColumn)
            {
                var target = (DtsxOutputColumn)compound;
                var result = new MatchResult(true);
                // RefId has no HasValue or Specified test, so its sub-matcher is always consulted
                // and receives whatever RefId holds.
                var partResult = RefIdPropMatcher.MatchCompound(target.RefId);
                // Returning partResult itself, not MatchResult.Fail, keeps whatever the failing
                // sub-matcher reported. The same early return follows every property below.
                if (!partResult.Success)
                {
                    return partResult;
                }

                // Combine starts from an empty successful result, so the accumulated result holds
                // only the parts that have passed so far.
                result = result.Combine(partResult);
                // The optional-property rule starts here and repeats for every property except
                // RefId and LineageId. If the value is present and a matcher is Specified, the
                // inner Matcher decides. If both are absent, the part passes. Any one-sided case
                // fails: for example, a column whose Name has a value checked against a pattern
                // with no Name matcher goes to the Fail branch.
                if (target.Name.HasValue && NamePropMatcher.Specified)
                {
                    // Only the unwrapped Value is handed to the inner matcher, because the
                    // HasValue test above has already ruled out the empty case.
                    partResult = NamePropMatcher.Matcher.MatchCompound(target.Name.Value);
                }
                else if (!target.Name.HasValue && !NamePropMatcher.Specified)
                {
                    // A pattern that says nothing about Name accepts only a column that has no
                    // Name, so an absent-on-both-sides pair counts as success with nothing to
                    // bind.
                    partResult = new MatchResult(true);
                }
                else{
                    // This branch covers both mismatches: a value with no matcher, and a matcher
                    // with no value.
                    partResult = MatchResult.Fail;
                }
                if (!partResult.Success)
                {
                    return partResult;
                }

                // Each later block repeats the Name logic for its own property. A block is reached
                // only if every earlier property passed, so the order here sets which failure gets
                // reported first.
                result = result.Combine(partResult);
                if (target.Description.HasValue && DescriptionPropMatcher.Specified)
                {
                    partResult = DescriptionPropMatcher.Matcher.MatchCompound(target.Description.Value);
                }
                else if (!target.Description.HasValue && !DescriptionPropMatcher.Specified)
                {
                    partResult = new MatchResult(true);
                }
                else{
                    partResult = MatchResult.Fail;
                }
                if (!partResult.Success)
                {
                    return partResult;
                }

                result = result.Combine(partResult);
                if (target.MappedColumnId.HasValue && MappedColumnIdPropMatcher.Specified)
                {
                    partResult = MappedColumnIdPropMatcher.Matcher.MatchCompound(target.MappedColumnId.Value);
                }
                else if (!target.MappedColumnId.HasValue && !MappedColumnIdPropMatcher.Specified)
                {
                    partResult = new MatchResult(true);
                }
                else{
                    partResult = MatchResult.Fail;
                }
                if (!partResult.Success)
                {
                    return partResult;
                }

                result = result.Combine(partResult);
                // The two disposition properties that follow use the same three-way presence rule.
                // A column that has ErrorRowDisposition but no TruncationRowDisposition fails
                // against a pattern only if the pattern's presence for each one differs from the
                // column's.
                if (target.ErrorOrTruncationOperation.HasValue && ErrorOrTruncationOperationPropMatcher.Specified)
                {
                    partResult = ErrorOrTruncationOperationPropMatcher.Matcher.MatchCompound(target.ErrorOrTruncationOperation.Value);
                }
                else if (!target.ErrorOrTruncationOperation.HasValue && !ErrorOrTruncationOperationPropMatcher.Specified)
                {
                    partResult = new MatchResult(true);
                }
                else{
                    partResult = MatchResult.Fail;
                }
                if (!partResult.Success)
                {
                    return partResult;
                }

                result = result.Combine(partResult);
                if (target.ErrorRowDisposition.HasValue && ErrorRowDispositionPropMatcher.Specified)
                {
                    partResult = ErrorRowDispositionPropMatcher.Matcher.MatchCompound(target.ErrorRowDisposition.Value);
                }
                else if (!target.ErrorRowDisposition.HasValue && !ErrorRowDispositionPropMatcher.Specified)
                {
                    partResult = new MatchResult(true);
                }
                else{
                    partResult = MatchResult.Fail;
                }
                if (!partResult.Success)
                {
                    return partResult;
                }

                result = result.Combine(partResult);
                if (target.TruncationRowDisposition.HasValue && TruncationRowDispositionPropMatcher.Specified)
                {
                    partResult = TruncationRowDispositionPropMatcher.Matcher.MatchCompound(target.TruncationRowDisposition.Value);
                }
                else if (!target.TruncationRowDisposition.HasValue && !TruncationRowDispositionPropMatcher.Specified)
                {
                    partResult = new MatchResult(true);
                }
                else{
                    partResult = MatchResult.Fail;
                }
                if (!partResult.Success)
                {
                    return partResult;
                }

                result = result.Combine(partResult);
                if (target.ExternalMetadataColumnId.HasValue && ExternalMetadataColumnIdPropMatcher.Specified)
                {
                    partResult = ExternalMetadataColumnIdPropMatcher.Matcher.MatchCompound(target.ExternalMetadataColumnId.Value);
                }
                else if (!target.ExternalMetadataColumnId.HasValue && !ExternalMetadataColumnIdPropMatcher.Specified)
                {
                    partResult = new MatchResult(true);
                }
                else{
                    partResult = MatchResult.Fail;
                }
                if (!partResult.Success)
                {
                    return partResult;
                }

                result = result.Combine(partResult);
                // LineageId, like RefId, skips the presence test and is always passed to its
                // sub-matcher, in the middle of the optional properties rather than at the start.
                partResult = LineageIdPropMatcher.MatchCompound(target.LineageId);
                if (!partResult.Success)
                {
                    return partResult;
                }

                result = result.Combine(partResult);
                // Precision, Scale and Length are each checked on their own. No rule links them,
                // so a pattern may constrain any one of them without the others.
                if (target.Precision.HasValue && PrecisionPropMatcher.Specified)
                {
                    partResult = PrecisionPropMatcher.Matcher.MatchCompound(target.Precision.Value);
                }
                else if (!target.Precision.HasValue && !PrecisionPropMatcher.Specified)
                {
                    partResult = new MatchResult(true);
                }
                else{
                    partResult = MatchResult.Fail;
                }
                if (!partResult.Success)
                {
                    return partResult;
                }

                result = result.Combine(partResult);
                if (target.Scale.HasValue && ScalePropMatcher.Specified)
                {
                    partResult = ScalePropMatcher.Matcher.MatchCompound(target.Scale.Value);
                }
                else if (!target.Scale.HasValue && !ScalePropMatcher.Specified)
                {
                    partResult = new MatchResult(true);
                }
                else{
                    partResult = MatchResult.Fail;
                }
                if (!partResult.Success)
                {
                    return partResult;
                }

                result = result.Combine(partResult);
                if (target.Length.HasValue && LengthPropMatcher.Specified)
                {
                    partResult = LengthPropMatcher.Matcher.MatchCompound(target.Length.Value);
                }
                else if (!target.Length.HasValue && !LengthPropMatcher.Specified)
                {
                    partResult = new MatchResult(true);
                }
                else{
                    partResult = MatchResult.Fail;
                }
                if (!partResult.Success)
                {
                    return partResult;
                }

                result = result.Combine(partResult);
                if (target.DataType.HasValue && DataTypePropMatcher.Specified)
                {
                    partResult = DataTypePropMatcher.Matcher.MatchCompound(target.DataType.Value);
                }
                else if (!target.DataType.HasValue && !DataTypePropMatcher.Specified)
                {
                    partResult = new MatchResult(true);
                }
                else{
                    partResult = MatchResult.Fail;
                }
                if (!partResult.Success)
                {
                    return partResult;
                }

                result = result.Combine(partResult);
                if (target.CodePage.HasValue && CodePagePropMatcher.Specified)
                {
                    partResult = CodePagePropMatcher.Matcher.MatchCompound(target.CodePage.Value);
                }
                else if (!target.CodePage.HasValue && !CodePagePropMatcher.Specified)
                {
                    partResult = new MatchResult(true);
                }
                else{
                    partResult = MatchResult.Fail;
                }
                if (!partResult.Success)
                {
                    return partResult;
                }

                result = result.Combine(partResult);
                if (target.SortKeyPosition.HasValue && SortKeyPositionPropMatcher.Specified)
                {
                    partResult = SortKeyPositionPropMatcher.Matcher.MatchCompound(target.SortKeyPosition.Value);
                }
                else if (!target.SortKeyPosition.HasValue && !SortKeyPositionPropMatcher.Specified)
                {
                    partResult = new MatchResult(true);
                }
                else{
                    partResult = MatchResult.Fail;
                }
                if (!partResult.Success)
                {
                    return partResult;
                }

                result = result.Combine(partResult);
                if (target.ComparisonFlags.HasValue && ComparisonFlagsPropMatcher.Specified)
                {
                    partResult = ComparisonFlagsPropMatcher.Matcher.MatchCompound(target.ComparisonFlags.Value);
                }
                else if (!target.ComparisonFlags.HasValue && !ComparisonFlagsPropMatcher.Specified)
                {
                    partResult = new MatchResult(true);
                }
                else{
                    partResult = MatchResult.Fail;
                }
                if (!partResult.Success)
                {
                    return partResult;
                }

                result = result.Combine(partResult);
                if (target.SpecialFlags.HasValue && SpecialFlagsPropMatcher.Specified)
                {
                    partResult = SpecialFlagsPropMatcher.Matcher.MatchCompound(target.SpecialFlags.Value);
                }
                else if (!target.SpecialFlags.HasValue && !SpecialFlagsPropMatcher.Specified)
                {
                    partResult = new MatchResult(true);
                }
                else{
                    partResult = MatchResult.Fail;
                }
                if (!partResult.Success)
                {
                    return partResult;
                }

                result = result.Combine(partResult);
                // Properties here is an optional node on the column. When present, it is handed to
                // the Properties sub-matcher, which in a full pattern may be a
                // DtsxOutputColumnPropertiesMatcher (defined below).
                if (target.Properties.HasValue && PropertiesPropMatcher.Specified)
                {
                    partResult = PropertiesPropMatcher.Matcher.MatchCompound(target.Properties.Value);
                }
                else if (!target.Properties.HasValue && !PropertiesPropMatcher.Specified)
                {
                    partResult = new MatchResult(true);
                }
                else{
                    partResult = MatchResult.Fail;
                }
                if (!partResult.Success)
                {
                    return partResult;
                }

                result = result.Combine(partResult);
                // Reached only when all eighteen property checks have passed. The result is the
                // Combine of every part's result, in property order.
                return result;
            }
            // Any compound that is not a DtsxOutputColumn ends here with the shared failure value.
            return MatchResult.Fail;
        }

        /// <summary>
        /// Returns a lazy, depth-first sequence of every combined binding. Each property's matcher
        /// is called with the result produced by the previous property, so bindings flow down the
        /// chain. The nested loops form a cross product: if RefId yields 2 results, Name yields 3
        /// for each of them, and every other property yields exactly one, then 2 × 3 = 6 results
        /// come out. A sub-matcher that yields nothing at any level cuts off that branch. A node of
        /// another type yields an empty sequence.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // tempRs holds the binding for the current depth. Each loop overwrites it before going
            // deeper, so the value passed to a sub-matcher is always the one produced by the
            // enclosing loop's current element.
            var tempRs = currBs;
            if(compound is DtsxOutputColumn)
            {
                var target = (DtsxOutputColumn)compound;
                // RefId sits at the outermost level, so its alternatives change most slowly in the
                // output order. The last property, Properties, changes fastest.
                foreach(var rb in RefIdPropMatcher.MultiMatchCompound(target.RefId, tempRs, ctxt))
                {
                    tempRs = rb;
                    IEnumerable<IMatchResult> b1s;
                    // This uses the same presence rule as Match. When the presence test picks a
                    // sub-matcher, the alternatives come from that matcher. When both sides are
                    // absent, the incoming binding passes through unchanged.
                    if (target.Name.HasValue && NamePropMatcher.Specified)
                    {
                        b1s = NamePropMatcher.Matcher.MultiMatchCompound(target.Name.Value, tempRs, ctxt);
                    }
                    else if (!target.Name.HasValue && !NamePropMatcher.Specified)
                    {
                        // SingleElementSequence wraps the current binding so that the both-absent
                        // case can be iterated like any other level. It adds exactly one
                        // pass-through branch.
                        b1s = MatchResult.SingleElementSequence(tempRs);
                    }
                    else{
                        // The presence outcome depends only on the node and the pattern, not on
                        // the binding. So leaving the RefId loop here produces no results at all,
                        // just as the yield break at the deeper levels does.
                        break;
                    }
                    foreach (var b1 in b1s)
                    {
                        tempRs = b1;
                        IEnumerable<IMatchResult> b2s;
                        if (target.Description.HasValue && DescriptionPropMatcher.Specified)
                        {
                            b2s = DescriptionPropMatcher.Matcher.MultiMatchCompound(target.Description.Value, tempRs, ctxt);
                        }
                        else if (!target.Description.HasValue && !DescriptionPropMatcher.Specified)
                        {
                            b2s = MatchResult.SingleElementSequence(tempRs);
                        }
                        else{
                            // From here down, a presence mismatch ends the whole iterator. It is
                            // reached on the first branch to arrive at this level, before anything
                            // has been yielded, so the caller sees an empty sequence.
                            yield break;
                        }
                        foreach (var b2 in b2s)
                        {
                            tempRs = b2;
                            IEnumerable<IMatchResult> b3s;
                            if (target.MappedColumnId.HasValue && MappedColumnIdPropMatcher.Specified)
                            {
                                b3s = MappedColumnIdPropMatcher.Matcher.MultiMatchCompound(target.MappedColumnId.Value, tempRs, ctxt);
                            }
                            else if (!target.MappedColumnId.HasValue && !MappedColumnIdPropMatcher.Specified)
                            {
                                b3s = MatchResult.SingleElementSequence(tempRs);
                            }
                            else{
                                yield break;
                            }
                            foreach (var b3 in b3s)
                            {
                                tempRs = b3;
                                IEnumerable<IMatchResult> b4s;
                                if (target.ErrorOrTruncationOperation.HasValue && ErrorOrTruncationOperationPropMatcher.Specified)
                                {
                                    b4s = ErrorOrTruncationOperationPropMatcher.Matcher.MultiMatchCompound(target.ErrorOrTruncationOperation.Value, tempRs, ctxt);
                                }
                                else if (!target.ErrorOrTruncationOperation.HasValue && !ErrorOrTruncationOperationPropMatcher.Specified)
                                {
                                    b4s = MatchResult.SingleElementSequence(tempRs);
                                }
                                else{
                                    yield break;
                                }
                                foreach (var b4 in b4s)
                                {
                                    tempRs = b4;
                                    IEnumerable<IMatchResult> b5s;
                                    if (target.ErrorRowDisposition.HasValue && ErrorRowDispositionPropMatcher.Specified)
                                    {
                                        b5s = ErrorRowDispositionPropMatcher.Matcher.MultiMatchCompound(target.ErrorRowDisposition.Value, tempRs, ctxt);
                                    }
                                    else if (!target.ErrorRowDisposition.HasValue && !ErrorRowDispositionPropMatcher.Specified)
                                    {
                                        b5s = MatchResult.SingleElementSequence(tempRs);
                                    }
                                    else{
                                        yield break;
                                    }
                                    foreach (var b5 in b5s)
                                    {
                                        tempRs = b5;
                                        IEnumerable<IMatchResult> b6s;
                                        if (target.TruncationRowDisposition.HasValue && TruncationRowDispositionPropMatcher.Specified)
                                        {
                                            b6s = TruncationRowDispositionPropMatcher.Matcher.MultiMatchCompound(target.TruncationRowDisposition.Value, tempRs, ctxt);
                                        }
                                        else if (!target.TruncationRowDisposition.HasValue && !TruncationRowDispositionPropMatcher.Specified)
                                        {
                                            b6s = MatchResult.SingleElementSequence(tempRs);
                                        }
                                        else{
                                            yield break;
                                        }
                                        foreach (var b6 in b6s)
                                        {
                                            tempRs = b6;
                                            IEnumerable<IMatchResult> b7s;
                                            if (target.ExternalMetadataColumnId.HasValue && ExternalMetadataColumnIdPropMatcher.Specified)
                                            {
                                                b7s = ExternalMetadataColumnIdPropMatcher.Matcher.MultiMatchCompound(target.ExternalMetadataColumnId.Value, tempRs, ctxt);
                                            }
                                            else if (!target.ExternalMetadataColumnId.HasValue && !ExternalMetadataColumnIdPropMatcher.Specified)
                                            {
                                                b7s = MatchResult.SingleElementSequence(tempRs);
                                            }
                                            else{
                                                yield break;
                                            }
                                            foreach (var b7 in b7s)
                                            {
                                                tempRs = b7;
                                                // LineageId is matched at this depth without a
                                                // presence test, and each of its alternatives goes
                                                // on to the numeric and type properties.
                                                foreach(var lineageRb in LineageIdPropMatcher.MultiMatchCompound(target.LineageId, tempRs, ctxt))
                                                {
                                                    tempRs = lineageRb;
                                                    IEnumerable<IMatchResult> b8s;
                                                    if (target.Precision.HasValue && PrecisionPropMatcher.Specified)
                                                    {
                                                        b8s = PrecisionPropMatcher.Matcher.MultiMatchCompound(target.Precision.Value, tempRs, ctxt);
                                                    }
                                                    else if (!target.Precision.HasValue && !PrecisionPropMatcher.Specified)
                                                    {
                                                        b8s = MatchResult.SingleElementSequence(tempRs);
                                                    }
                                                    else{
                                                        // A mismatch at this depth likewise ends the entire
                                                        // sequence. No later property's matcher is called.
                                                        yield break;
                                                    }
                                                    foreach (var b8 in b8s)
                                                    {
                                                        tempRs = b8;
                                                        IEnumerable<IMatchResult> b9s;
                                                        if (target.Scale.HasValue && ScalePropMatcher.Specified)
                                                        {
                                                            b9s = ScalePropMatcher.Matcher.MultiMatchCompound(target.Scale.Value, tempRs, ctxt);
                                                        }
                                                        else if (!target.Scale.HasValue && !ScalePropMatcher.Specified)
                                                        {
                                                            b9s = MatchResult.SingleElementSequence(tempRs);
                                                        }
                                                        else{
                                                            yield break;
                                                        }
                                                        foreach (var b9 in b9s)
                                                        {
                                                            tempRs = b9;
                                                            IEnumerable<IMatchResult> b10s;
                                                            if (target.Length.HasValue && LengthPropMatcher.Specified)
                                                            {
                                                                b10s = LengthPropMatcher.Matcher.MultiMatchCompound(target.Length.Value, tempRs, ctxt);
                                                            }
                                                            else if (!target.Length.HasValue && !LengthPropMatcher.Specified)
                                                            {
                                                                b10s = MatchResult.SingleElementSequence(tempRs);
                                                            }
                                                            else{
                                                                yield break;
                                                            }
                                                            foreach (var b10 in b10s)
                                                            {
                                                                tempRs = b10;
                                                                IEnumerable<IMatchResult> b11s;
                                                                if (target.DataType.HasValue && DataTypePropMatcher.Specified)
                                                                {
                                                                    b11s = DataTypePropMatcher.Matcher.MultiMatchCompound(target.DataType.Value, tempRs, ctxt);
                                                                }
                                                                else if (!target.DataType.HasValue && !DataTypePropMatcher.Specified)
                                                                {
                                                                    b11s = MatchResult.SingleElementSequence(tempRs);
                                                                }
                                                                else{
                                                                    yield break;
                                                                }
                                                                foreach (var b11 in b11s)
                                                                {
                                                                    tempRs = b11;
                                                                    IEnumerable<IMatchResult> b12s;
                                                                    if (target.CodePage.HasValue && CodePagePropMatcher.Specified)
                                                                    {
                                                                        b12s = CodePagePropMatcher.Matcher.MultiMatchCompound(target.CodePage.Value, tempRs, ctxt);
                                                                    }
                                                                    else if (!target.CodePage.HasValue && !CodePagePropMatcher.Specified)
                                                                    {
                                                                        b12s = MatchResult.SingleElementSequence(tempRs);
                                                                    }
                                                                    else{
                                                                        yield break;
                                                                    }
                                                                    foreach (var b12 in b12s)
                                                                    {
                                                                        tempRs = b12;
                                                                        IEnumerable<IMatchResult> b13s;
                                                                        if (target.SortKeyPosition.HasValue && SortKeyPositionPropMatcher.Specified)
                                                                        {
                                                                            b13s = SortKeyPositionPropMatcher.Matcher.MultiMatchCompound(target.SortKeyPosition.Value, tempRs, ctxt);
                                                                        }
                                                                        else if (!target.SortKeyPosition.HasValue && !SortKeyPositionPropMatcher.Specified)
                                                                        {
                                                                            b13s = MatchResult.SingleElementSequence(tempRs);
                                                                        }
                                                                        else{
                                                                            yield break;
                                                                        }
                                                                        foreach (var b13 in b13s)
                                                                        {
                                                                            tempRs = b13;
                                                                            IEnumerable<IMatchResult> b14s;
                                                                            if (target.ComparisonFlags.HasValue && ComparisonFlagsPropMatcher.Specified)
                                                                            {
                                                                                b14s = ComparisonFlagsPropMatcher.Matcher.MultiMatchCompound(target.ComparisonFlags.Value, tempRs, ctxt);
                                                                            }
                                                                            else if (!target.ComparisonFlags.HasValue && !ComparisonFlagsPropMatcher.Specified)
                                                                            {
                                                                                b14s = MatchResult.SingleElementSequence(tempRs);
                                                                            }
                                                                            else{
                                                                                yield break;
                                                                            }
                                                                            foreach (var b14 in b14s)
                                                                            {
                                                                                tempRs = b14;
                                                                                IEnumerable<IMatchResult> b15s;
                                                                                if (target.SpecialFlags.HasValue && SpecialFlagsPropMatcher.Specified)
                                                                                {
                                                                                    b15s = SpecialFlagsPropMatcher.Matcher.MultiMatchCompound(target.SpecialFlags.Value, tempRs, ctxt);
                                                                                }
                                                                                else if (!target.SpecialFlags.HasValue && !SpecialFlagsPropMatcher.Specified)
                                                                                {
                                                                                    b15s = MatchResult.SingleElementSequence(tempRs);
                                                                                }
                                                                                else{
                                                                                    yield break;
                                                                                }
                                                                                foreach (var b15 in b15s)
                                                                                {
                                                                                    tempRs = b15;
                                                                                    IEnumerable<IMatchResult> b16s;
                                                                                    if (target.Properties.HasValue && PropertiesPropMatcher.Specified)
                                                                                    {
                                                                                        b16s = PropertiesPropMatcher.Matcher.MultiMatchCompound(target.Properties.Value, tempRs, ctxt);
                                                                                    }
                                                                                    else if (!target.Properties.HasValue && !PropertiesPropMatcher.Specified)
                                                                                    {
                                                                                        b16s = MatchResult.SingleElementSequence(tempRs);
                                                                                    }
                                                                                    else{
                                                                                        yield break;
                                                                                    }
                                                                                    // This is the innermost level. Every binding
                                                                                    // reaching it has passed all eighteen properties.
                                                                                    foreach (var b16 in b16s)
                                                                                    {
                                                                                        tempRs = b16;
                                                                                        // Each yielded value is a complete binding for the
                                                                                        // column. Because the sequence is lazy, a caller
                                                                                        // that stops after the first result never runs the
                                                                                        // remaining branches of any sub-matcher.
                                                                                        yield return tempRs;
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
            }
        }

        /// <summary>
        /// Writes the pattern as text, in this form: (DtsxOutputColumn _: ((@`_.RefId` :&lt;RefId
        /// pattern&gt;)&amp;(@`_.Name` :&lt;Name pattern&gt;)&amp;…)). Each property's sub-matcher
        /// writes its own part into the same builder, between the label and the closing
        /// parenthesis. The properties come in the same order used by Match.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
        // The outer parenthesis and the two opening ones added just after it are closed by the
        // three closing parentheses at the end.
        builder.Append( "(");
        builder.Append( "DtsxOutputColumn _");
        builder.Append( ": (");
        builder.Append( "(");
        builder.Append( "@`_.RefId` :");
        // RefIdPropMatcher writes straight into the shared builder, so its text sits inside the
        // parenthesis opened just above.
        this.RefIdPropMatcher.GenerateMatchinePattern(builder);
        builder.Append( ")");
        // Each "&" between groups joins one property's constraint to the next, so every property
        // must hold together.
        builder.Append( "&");
        builder.Append( "(");
        builder.Append( "@`_.Name` :");
        // NamePropMatcher is the optional wrapper, not its inner Matcher, so it writes its own
        // pattern whether or not it is Specified.
        this.NamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append( ")");
        builder.Append( "&");
        builder.Append( "(");
        builder.Append( "@`_.Description` :");
        this.DescriptionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append( ")");
        builder.Append( "&");
        builder.Append( "(");
        builder.Append( "@`_.MappedColumnId` :");
        this.MappedColumnIdPropMatcher.GenerateMatchinePattern(builder);
        builder.Append( ")");
        builder.Append( "&");
        builder.Append( "(");
        builder.Append( "@`_.ErrorOrTruncationOperation` :");
        this.ErrorOrTruncationOperationPropMatcher.GenerateMatchinePattern(builder);
        builder.Append( ")");
        builder.Append( "&");
        builder.Append( "(");
        builder.Append( "@`_.ErrorRowDisposition` :");
        this.ErrorRowDispositionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append( ")");
        builder.Append( "&");
        builder.Append( "(");
        builder.Append( "@`_.TruncationRowDisposition` :");
        this.TruncationRowDispositionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append( ")");
        builder.Append( "&");
        builder.Append( "(");
        builder.Append( "@`_.ExternalMetadataColumnId` :");
        this.ExternalMetadataColumnIdPropMatcher.GenerateMatchinePattern(builder);
        builder.Append( ")");
        builder.Append( "&");
        builder.Append( "(");
        builder.Append( "@`_.LineageId` :");
        // LineageId is written at the same point in the sequence where Match and
        // MultiMatchCompound check it.
        this.LineageIdPropMatcher.GenerateMatchinePattern(builder);
        builder.Append( ")");
        builder.Append( "&");
        builder.Append( "(");
        builder.Append( "@`_.Precision` :");
        this.PrecisionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append( ")");
        builder.Append( "&");
        builder.Append( "(");
        builder.Append( "@`_.Scale` :");
        this.ScalePropMatcher.GenerateMatchinePattern(builder);
        builder.Append( ")");
        builder.Append( "&");
        builder.Append( "(");
        builder.Append( "@`_.Length` :");
        this.LengthPropMatcher.GenerateMatchinePattern(builder);
        builder.Append( ")");
        builder.Append( "&");
        builder.Append( "(");
        builder.Append( "@`_.DataType` :");
        this.DataTypePropMatcher.GenerateMatchinePattern(builder);
        builder.Append( ")");
        builder.Append( "&");
        builder.Append( "(");
        builder.Append( "@`_.CodePage` :");
        this.CodePagePropMatcher.GenerateMatchinePattern(builder);
        builder.Append( ")");
        builder.Append( "&");
        builder.Append( "(");
        builder.Append( "@`_.SortKeyPosition` :");
        this.SortKeyPositionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append( ")");
        builder.Append( "&");
        builder.Append( "(");
        builder.Append( "@`_.ComparisonFlags` :");
        this.ComparisonFlagsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append( ")");
        builder.Append( "&");
        builder.Append( "(");
        builder.Append( "@`_.SpecialFlags` :");
        this.SpecialFlagsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append( ")");
        builder.Append( "&");
        builder.Append( "(");
        builder.Append( "@`_.Properties` :");
        // Properties is the last group, so no "&" follows it.
        this.PropertiesPropMatcher.GenerateMatchinePattern(builder);
        builder.Append( ")");
        // These two closing parentheses balance the "(" in ": (" and the outer "(" written at the
        // start.
        builder.Append( ")");
        builder.Append( ")");
        }
    }

    /// <summary>
    /// Matches a DtsxOutputColumnProperties node by handing its Properties list to one sequence
    /// matcher. It is the kind of matcher that a column's Properties sub-matcher can delegate to.
    /// </summary>
    public class DtsxOutputColumnPropertiesMatcher : BaseTypeMatcher
    {

        /// <summary>
        /// The sequence matcher is supplied once here and used by every later Match,
        /// MultiMatchCompound and pattern call.
        /// </summary>
        public DtsxOutputColumnPropertiesMatcher(ISeqMatcher<DtsxProperty> PropertiesPropMatcher)
        {
            this.PropertiesPropMatcher = PropertiesPropMatcher;
        }
        /// <summary>
        /// This sequence matcher is matched against the list from index 0.
        /// </summary>
        private ISeqMatcher<DtsxProperty> PropertiesPropMatcher;

        /// <summary>
        /// The list check starts at position 0 and yields one result. A failing result is returned
        /// as is; a passing one is folded into an empty successful result. A node of another type
        /// gives MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is DtsxOutputColumnProperties)
            {
                var target = (DtsxOutputColumnProperties)compound;
                var result = new MatchResult(true);
                // Index 0 asks the sequence matcher to start at the first DtsxProperty, so the
                // pattern is anchored at the start of the list.
                var partResult = PropertiesPropMatcher.Match(0, target.Properties);
                if (!partResult.Success)
                {
                    return partResult;
                }

                // Only one part exists, so the returned result is that part combined with an empty
                // success.
                result = result.Combine(partResult);
                return result;
            }
            return MatchResult.Fail;
        }

        /// <summary>
        /// Each alternative the sequence matcher finds for the list, starting at index 0 and
        /// threading currBs, is passed through as is. A node of another type yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var tempRs = currBs;
            if(compound is DtsxOutputColumnProperties)
            {
                var target = (DtsxOutputColumnProperties)compound;
                // MultiMatch gets the incoming binding, so choices made by matchers above this
                // node limit the alternatives for the list.
                foreach (var b1 in PropertiesPropMatcher.MultiMatch(0, target.Properties, tempRs, ctxt))
                {
                    tempRs = b1;
                    yield return tempRs;
                }
            }
        }

        /// <summary>
        /// Writes the following text: (DtsxOutputColumnProperties _: ((@`_.Properties`
        /// :&lt;sequence pattern&gt;))). The sequence matcher writes its part inside the innermost
        /// parentheses.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
        // The three opening parentheses here are balanced by the three closing ones after the
        // sequence pattern.
        builder.Append( "(");
        builder.Append( "DtsxOutputColumnProperties _");
        builder.Append( ": (");
        builder.Append( "(");
        builder.Append( "@`_.Properties` :");
        this.PropertiesPropMatcher.GenerateMatchinePattern(builder);
        builder.Append( ")");
        builder.Append( ")");
        builder.Append( ")");
        }
    }


}
}
