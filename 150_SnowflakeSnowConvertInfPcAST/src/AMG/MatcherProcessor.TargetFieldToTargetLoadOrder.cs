/*
 * Matchers for three AST node types: InfPcTargetField, InfPcTargetIndex and InfPcTargetLoadOrder.
 * Each matcher holds one sub-matcher per node property. Required properties use a plain IMatcher,
 * optional ones use an OptionMatcher, and list properties use an ISeqMatcher. Match checks the
 * properties in a fixed order, stops at the first failure and folds the bindings of every passing
 * property into one result with Combine. MultiMatchCompound walks the same properties in the same
 * order as nested lazy loops, threading the bindings from each level into the next, so it can
 * yield every way the node can match. GenerateMatchinePattern writes the same property list, in
 * the same order, as a textual pattern joined with '&'.
 */
namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    using System.Collections.Generic;
    using System.Text;
    using Zenletia.Common.AST;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools.Matching;
	
    public abstract partial class MatcherProcessor
        : BaseMatcherProcessor
    {
        
        /// <summary>
        /// This class describes a matcher for an AST compound of the type InfPcTargetField 
        /// </summary>
        public partial class InfPcTargetFieldMatcher
            : BaseTypeMatcher
        {
            
            /// <summary>
            /// Stores one sub-matcher per InfPcTargetField property. Name, DataType and Precision
            /// must always be matched. The OptionMatcher arguments carry a Specified flag saying
            /// whether the pattern expects the property to be present at all. FieldAttributes is
            /// matched as a sequence. No argument is checked here, so a null sub-matcher only
            /// surfaces later, when Match, MultiMatchCompound or GenerateMatchinePattern
            /// dereferences it and throws a NullReferenceException.
            /// </summary>
            public InfPcTargetFieldMatcher(IMatcher NamePropMatcher, OptionMatcher BusinessNamePropMatcher, OptionMatcher DescriptionPropMatcher, IMatcher DataTypePropMatcher, OptionMatcher KeyTypePropMatcher, IMatcher PrecisionPropMatcher, OptionMatcher ScalePropMatcher, OptionMatcher FieldNumberPropMatcher, OptionMatcher NullablePropMatcher, OptionMatcher PictureTextPropMatcher, OptionMatcher ReferencedTablePropMatcher, OptionMatcher ReferencedFieldPropMatcher, OptionMatcher GroupPropMatcher, OptionMatcher IsFilenameFieldPropMatcher, ISeqMatcher<InfPcNameValuePair> FieldAttributesPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.BusinessNamePropMatcher = BusinessNamePropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.KeyTypePropMatcher = KeyTypePropMatcher;
                this.PrecisionPropMatcher = PrecisionPropMatcher;
                this.ScalePropMatcher = ScalePropMatcher;
                this.FieldNumberPropMatcher = FieldNumberPropMatcher;
                this.NullablePropMatcher = NullablePropMatcher;
                this.PictureTextPropMatcher = PictureTextPropMatcher;
                this.ReferencedTablePropMatcher = ReferencedTablePropMatcher;
                this.ReferencedFieldPropMatcher = ReferencedFieldPropMatcher;
                this.GroupPropMatcher = GroupPropMatcher;
                this.IsFilenameFieldPropMatcher = IsFilenameFieldPropMatcher;
                // FieldAttributes is the one list-valued property of InfPcTargetField, so it gets
                // a sequence matcher over InfPcNameValuePair elements instead of a single-value
                // matcher.
                this.FieldAttributesPropMatcher = FieldAttributesPropMatcher;
            }
            
            /// <summary>
            /// Determines if the given ICompound matches this match definition
            /// </summary>
            /// <returns>An IMatchResult instance indicating if the given object matches the specification and carring the bindings in case it matches</returns>
            public override IMatchResult Match(ICompound compound)
            {
                // Holds the bindings gathered so far. It is assigned on both branches of the type
                // test before the final return.
                IMatchResult result;
                // Only an InfPcTargetField can match. Any other compound fails at once without
                // consulting a sub-matcher, and so does null, because a type test on null is
                // false.
                if ((compound is InfPcTargetField))
                {
                    InfPcTargetField parsedCompound = ((InfPcTargetField)(compound));
                    // Starts from a bare success with no bindings, so each passing property's
                    // bindings can be merged in with Combine.
                    result = new MatchResult(true);
                    // Name is required, so its matcher is applied directly with no presence check.
                    IMatchResult subResult = this.NamePropMatcher.MatchCompound(parsedCompound.Name);
                    if ((subResult.Success == false))
                    {
                        // The failing sub-result is returned as it is rather than combined, so the
                        // bindings from properties already checked are dropped. The rest of the
                        // properties are not examined.
                        return subResult;
                    }
                    // Combine merges this property's bindings into the running result. Every later
                    // property repeats this step after it passes.
                    result = result.Combine(subResult);
                    // Optional properties follow a presence rule. If the value is present and the
                    // pattern specifies a matcher, the inner matcher decides. If both are absent,
                    // it succeeds without binding anything. A mismatch either way fails: for
                    // example, a field with no BusinessName against a pattern that specifies one
                    // yields Fail, and so does a field that has one against a pattern that leaves
                    // it unspecified.
                    if ((parsedCompound.BusinessName.HasValue && this.BusinessNamePropMatcher.Specified))
                    {
                        subResult = this.BusinessNamePropMatcher.Matcher.MatchCompound(parsedCompound.BusinessName.Value);
                    }
                    else if (((!parsedCompound.BusinessName.HasValue) && (this.BusinessNamePropMatcher.Specified == false)))
                    {
                        // Both absent is a plain success. Combining it adds no bindings.
                        subResult = new MatchResult(true);
                    }
                    else
                    {
                        // The presence of the value and the Specified flag disagree, so the
                        // property fails whatever its content.
                        subResult = MatchResult.Fail;
                    }
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // Description uses the same presence rule as BusinessName. The field's value
                    // is unwrapped with Value only when both sides agree that it exists.
                    if ((parsedCompound.Description.HasValue && this.DescriptionPropMatcher.Specified))
                    {
                        subResult = this.DescriptionPropMatcher.Matcher.MatchCompound(parsedCompound.Description.Value);
                    }
                    else if (((!parsedCompound.Description.HasValue) && (this.DescriptionPropMatcher.Specified == false)))
                    {
                        subResult = new MatchResult(true);
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // DataType is required like Name and goes straight to its matcher. A failure
                    // here still ends the match before KeyType is looked at.
                    subResult = this.DataTypePropMatcher.MatchCompound(parsedCompound.DataType);
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // KeyType is optional and follows the same present-and-specified or
                    // absent-and-unspecified rule.
                    if ((parsedCompound.KeyType.HasValue && this.KeyTypePropMatcher.Specified))
                    {
                        subResult = this.KeyTypePropMatcher.Matcher.MatchCompound(parsedCompound.KeyType.Value);
                    }
                    else if (((!parsedCompound.KeyType.HasValue) && (this.KeyTypePropMatcher.Specified == false)))
                    {
                        subResult = new MatchResult(true);
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // Precision is required and is passed to its matcher directly, unlike Scale
                    // that follows it, which is optional.
                    subResult = this.PrecisionPropMatcher.MatchCompound(parsedCompound.Precision);
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // Scale is optional. Because properties are checked in a fixed order, a node
                    // failing on both Precision and Scale reports the Precision failure.
                    if ((parsedCompound.Scale.HasValue && this.ScalePropMatcher.Specified))
                    {
                        subResult = this.ScalePropMatcher.Matcher.MatchCompound(parsedCompound.Scale.Value);
                    }
                    else if (((!parsedCompound.Scale.HasValue) && (this.ScalePropMatcher.Specified == false)))
                    {
                        subResult = new MatchResult(true);
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // FieldNumber uses the optional presence rule.
                    if ((parsedCompound.FieldNumber.HasValue && this.FieldNumberPropMatcher.Specified))
                    {
                        subResult = this.FieldNumberPropMatcher.Matcher.MatchCompound(parsedCompound.FieldNumber.Value);
                    }
                    else if (((!parsedCompound.FieldNumber.HasValue) && (this.FieldNumberPropMatcher.Specified == false)))
                    {
                        subResult = new MatchResult(true);
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // Nullable uses the optional presence rule. The check is on whether the value
                    // exists, not on what it holds, so a present value is handed to the inner
                    // matcher whatever it is.
                    if ((parsedCompound.Nullable.HasValue && this.NullablePropMatcher.Specified))
                    {
                        subResult = this.NullablePropMatcher.Matcher.MatchCompound(parsedCompound.Nullable.Value);
                    }
                    else if (((!parsedCompound.Nullable.HasValue) && (this.NullablePropMatcher.Specified == false)))
                    {
                        subResult = new MatchResult(true);
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // PictureText uses the optional presence rule.
                    if ((parsedCompound.PictureText.HasValue && this.PictureTextPropMatcher.Specified))
                    {
                        subResult = this.PictureTextPropMatcher.Matcher.MatchCompound(parsedCompound.PictureText.Value);
                    }
                    else if (((!parsedCompound.PictureText.HasValue) && (this.PictureTextPropMatcher.Specified == false)))
                    {
                        subResult = new MatchResult(true);
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // ReferencedTable uses the optional presence rule.
                    if ((parsedCompound.ReferencedTable.HasValue && this.ReferencedTablePropMatcher.Specified))
                    {
                        subResult = this.ReferencedTablePropMatcher.Matcher.MatchCompound(parsedCompound.ReferencedTable.Value);
                    }
                    else if (((!parsedCompound.ReferencedTable.HasValue) && (this.ReferencedTablePropMatcher.Specified == false)))
                    {
                        subResult = new MatchResult(true);
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // ReferencedField uses the optional presence rule.
                    if ((parsedCompound.ReferencedField.HasValue && this.ReferencedFieldPropMatcher.Specified))
                    {
                        subResult = this.ReferencedFieldPropMatcher.Matcher.MatchCompound(parsedCompound.ReferencedField.Value);
                    }
                    else if (((!parsedCompound.ReferencedField.HasValue) && (this.ReferencedFieldPropMatcher.Specified == false)))
                    {
                        subResult = new MatchResult(true);
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // Group uses the optional presence rule.
                    if ((parsedCompound.Group.HasValue && this.GroupPropMatcher.Specified))
                    {
                        subResult = this.GroupPropMatcher.Matcher.MatchCompound(parsedCompound.Group.Value);
                    }
                    else if (((!parsedCompound.Group.HasValue) && (this.GroupPropMatcher.Specified == false)))
                    {
                        subResult = new MatchResult(true);
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // IsFilenameField is the last optional property checked before the attribute
                    // list.
                    if ((parsedCompound.IsFilenameField.HasValue && this.IsFilenameFieldPropMatcher.Specified))
                    {
                        subResult = this.IsFilenameFieldPropMatcher.Matcher.MatchCompound(parsedCompound.IsFilenameField.Value);
                    }
                    else if (((!parsedCompound.IsFilenameField.HasValue) && (this.IsFilenameFieldPropMatcher.Specified == false)))
                    {
                        subResult = new MatchResult(true);
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // The sequence matcher is started at index 0 over the whole FieldAttributes
                    // list, so its own rules decide how the elements line up with the pattern.
                    subResult = this.FieldAttributesPropMatcher.Match(0, parsedCompound.FieldAttributes);
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    // Reaching here means every property passed. The result carries the union of
                    // all bindings combined along the way.
                    result = result.Combine(subResult);
                }
                else
                {
                    // The compound was not an InfPcTargetField.
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Yields every binding set under which the node matches, starting from the caller's
            /// bindings in currBs. Each property's alternatives are enumerated inside the loop of
            /// the previous property, so the results come in property order: all combinations for
            /// the first Name alternative come before any for the second. For example, two Name
            /// alternatives, three DataType alternatives and one of everything else give up to six
            /// results. The method is an iterator, so nothing runs until the caller starts
            /// enumerating.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // One variable is reused at every nesting level. Each loop overwrites it with its
                // current item before calling the next matcher, so every inner call sees the
                // bindings of its enclosing alternative.
                IMatchResult nextBs = currBs;
                // A compound of any other type yields an empty sequence here, where Match would
                // return Fail.
                if ((compound is InfPcTargetField))
                {
                    InfPcTargetField parsedCompound = ((InfPcTargetField)(compound));
                    // Each binding set produced by the Name matcher seeds one branch of the nested
                    // search.
                    foreach (IMatchResult item_0 in this.NamePropMatcher.MultiMatchCompound(parsedCompound.Name, nextBs, ctxt))
                    {
                        nextBs = item_0;
                        // Left at default and set in each branch that continues. The branch that
                        // leaves the loop never reads it.
                        System.Collections.Generic.IEnumerable<IMatchResult> itemset_0 = default;
                        if ((parsedCompound.BusinessName.HasValue && this.BusinessNamePropMatcher.Specified))
                        {
                            itemset_0 = this.BusinessNamePropMatcher.Matcher.MultiMatchCompound(parsedCompound.BusinessName.Value, nextBs, ctxt);
                        }
                        else if (((!parsedCompound.BusinessName.HasValue) && (this.BusinessNamePropMatcher.Specified == false)))
                        {
                            // With the property absent on both sides, the current bindings pass
                            // through unchanged as a one-element sequence, so the nesting
                            // continues exactly once.
                            itemset_0 = MatchResult.SingleElementSequence(nextBs);
                        }
                        else
                        {
                            // This leaves the Name loop. Nothing follows that loop, so the whole
                            // enumeration ends. The presence check does not depend on bindings, so
                            // it would fail the same way for every other Name alternative.
                            break;
                        }
                        foreach (IMatchResult item_1 in itemset_0)
                        {
                            nextBs = item_1;
                            System.Collections.Generic.IEnumerable<IMatchResult> itemset_1 = default;
                            if ((parsedCompound.Description.HasValue && this.DescriptionPropMatcher.Specified))
                            {
                                itemset_1 = this.DescriptionPropMatcher.Matcher.MultiMatchCompound(parsedCompound.Description.Value, nextBs, ctxt);
                            }
                            else if (((!parsedCompound.Description.HasValue) && (this.DescriptionPropMatcher.Specified == false)))
                            {
                                itemset_1 = MatchResult.SingleElementSequence(nextBs);
                            }
                            else
                            {
                                // A presence mismatch ends the whole sequence, not just this
                                // branch. It depends only on the node and the pattern, so no other
                                // alternative of the outer properties could get past it.
                                yield break;
                            }
                            foreach (IMatchResult item_2 in itemset_1)
                            {
                                nextBs = item_2;
                                // DataType alternatives are enumerated for each Description
                                // result, continuing the property order used by Match.
                                foreach (IMatchResult item_3 in this.DataTypePropMatcher.MultiMatchCompound(parsedCompound.DataType, nextBs, ctxt))
                                {
                                    nextBs = item_3;
                                    System.Collections.Generic.IEnumerable<IMatchResult> itemset_2 = default;
                                    if ((parsedCompound.KeyType.HasValue && this.KeyTypePropMatcher.Specified))
                                    {
                                        itemset_2 = this.KeyTypePropMatcher.Matcher.MultiMatchCompound(parsedCompound.KeyType.Value, nextBs, ctxt);
                                    }
                                    else if (((!parsedCompound.KeyType.HasValue) && (this.KeyTypePropMatcher.Specified == false)))
                                    {
                                        itemset_2 = MatchResult.SingleElementSequence(nextBs);
                                    }
                                    else
                                    {
                                        // KeyType presence mismatch stops all enumeration at once.
                                        yield break;
                                    }
                                    foreach (IMatchResult item_4 in itemset_2)
                                    {
                                        nextBs = item_4;
                                        // Precision is required and enumerated directly from its
                                        // matcher's alternatives.
                                        foreach (IMatchResult item_5 in this.PrecisionPropMatcher.MultiMatchCompound(parsedCompound.Precision, nextBs, ctxt))
                                        {
                                            nextBs = item_5;
                                            System.Collections.Generic.IEnumerable<IMatchResult> itemset_3 = default;
                                            if ((parsedCompound.Scale.HasValue && this.ScalePropMatcher.Specified))
                                            {
                                                itemset_3 = this.ScalePropMatcher.Matcher.MultiMatchCompound(parsedCompound.Scale.Value, nextBs, ctxt);
                                            }
                                            else if (((!parsedCompound.Scale.HasValue) && (this.ScalePropMatcher.Specified == false)))
                                            {
                                                itemset_3 = MatchResult.SingleElementSequence(nextBs);
                                            }
                                            else
                                            {
                                                // Scale presence mismatch ends the sequence.
                                                yield break;
                                            }
                                            foreach (IMatchResult item_6 in itemset_3)
                                            {
                                                nextBs = item_6;
                                                System.Collections.Generic.IEnumerable<IMatchResult> itemset_4 = default;
                                                if ((parsedCompound.FieldNumber.HasValue && this.FieldNumberPropMatcher.Specified))
                                                {
                                                    itemset_4 = this.FieldNumberPropMatcher.Matcher.MultiMatchCompound(parsedCompound.FieldNumber.Value, nextBs, ctxt);
                                                }
                                                else if (((!parsedCompound.FieldNumber.HasValue) && (this.FieldNumberPropMatcher.Specified == false)))
                                                {
                                                    itemset_4 = MatchResult.SingleElementSequence(nextBs);
                                                }
                                                else
                                                {
                                                    // FieldNumber presence mismatch ends the sequence.
                                                    yield break;
                                                }
                                                foreach (IMatchResult item_7 in itemset_4)
                                                {
                                                    nextBs = item_7;
                                                    System.Collections.Generic.IEnumerable<IMatchResult> itemset_5 = default;
                                                    if ((parsedCompound.Nullable.HasValue && this.NullablePropMatcher.Specified))
                                                    {
                                                        itemset_5 = this.NullablePropMatcher.Matcher.MultiMatchCompound(parsedCompound.Nullable.Value, nextBs, ctxt);
                                                    }
                                                    else if (((!parsedCompound.Nullable.HasValue) && (this.NullablePropMatcher.Specified == false)))
                                                    {
                                                        itemset_5 = MatchResult.SingleElementSequence(nextBs);
                                                    }
                                                    else
                                                    {
                                                        // Nullable presence mismatch ends the sequence.
                                                        yield break;
                                                    }
                                                    foreach (IMatchResult item_8 in itemset_5)
                                                    {
                                                        nextBs = item_8;
                                                        System.Collections.Generic.IEnumerable<IMatchResult> itemset_6 = default;
                                                        if ((parsedCompound.PictureText.HasValue && this.PictureTextPropMatcher.Specified))
                                                        {
                                                            itemset_6 = this.PictureTextPropMatcher.Matcher.MultiMatchCompound(parsedCompound.PictureText.Value, nextBs, ctxt);
                                                        }
                                                        else if (((!parsedCompound.PictureText.HasValue) && (this.PictureTextPropMatcher.Specified == false)))
                                                        {
                                                            itemset_6 = MatchResult.SingleElementSequence(nextBs);
                                                        }
                                                        else
                                                        {
                                                            // PictureText presence mismatch ends the sequence.
                                                            yield break;
                                                        }
                                                        foreach (IMatchResult item_9 in itemset_6)
                                                        {
                                                            nextBs = item_9;
                                                            System.Collections.Generic.IEnumerable<IMatchResult> itemset_7 = default;
                                                            if ((parsedCompound.ReferencedTable.HasValue && this.ReferencedTablePropMatcher.Specified))
                                                            {
                                                                itemset_7 = this.ReferencedTablePropMatcher.Matcher.MultiMatchCompound(parsedCompound.ReferencedTable.Value, nextBs, ctxt);
                                                            }
                                                            else if (((!parsedCompound.ReferencedTable.HasValue) && (this.ReferencedTablePropMatcher.Specified == false)))
                                                            {
                                                                itemset_7 = MatchResult.SingleElementSequence(nextBs);
                                                            }
                                                            else
                                                            {
                                                                // ReferencedTable presence mismatch ends the
                                                                // sequence.
                                                                yield break;
                                                            }
                                                            foreach (IMatchResult item_10 in itemset_7)
                                                            {
                                                                nextBs = item_10;
                                                                System.Collections.Generic.IEnumerable<IMatchResult> itemset_8 = default;
                                                                if ((parsedCompound.ReferencedField.HasValue && this.ReferencedFieldPropMatcher.Specified))
                                                                {
                                                                    itemset_8 = this.ReferencedFieldPropMatcher.Matcher.MultiMatchCompound(parsedCompound.ReferencedField.Value, nextBs, ctxt);
                                                                }
                                                                else if (((!parsedCompound.ReferencedField.HasValue) && (this.ReferencedFieldPropMatcher.Specified == false)))
                                                                {
                                                                    itemset_8 = MatchResult.SingleElementSequence(nextBs);
                                                                }
                                                                else
                                                                {
                                                                    // ReferencedField presence mismatch ends the
                                                                    // sequence.
                                                                    yield break;
                                                                }
                                                                foreach (IMatchResult item_11 in itemset_8)
                                                                {
                                                                    nextBs = item_11;
                                                                    System.Collections.Generic.IEnumerable<IMatchResult> itemset_9 = default;
                                                                    if ((parsedCompound.Group.HasValue && this.GroupPropMatcher.Specified))
                                                                    {
                                                                        itemset_9 = this.GroupPropMatcher.Matcher.MultiMatchCompound(parsedCompound.Group.Value, nextBs, ctxt);
                                                                    }
                                                                    else if (((!parsedCompound.Group.HasValue) && (this.GroupPropMatcher.Specified == false)))
                                                                    {
                                                                        itemset_9 = MatchResult.SingleElementSequence(nextBs);
                                                                    }
                                                                    else
                                                                    {
                                                                        // Group presence mismatch ends the sequence.
                                                                        yield break;
                                                                    }
                                                                    foreach (IMatchResult item_12 in itemset_9)
                                                                    {
                                                                        nextBs = item_12;
                                                                        System.Collections.Generic.IEnumerable<IMatchResult> itemset_10 = default;
                                                                        if ((parsedCompound.IsFilenameField.HasValue && this.IsFilenameFieldPropMatcher.Specified))
                                                                        {
                                                                            itemset_10 = this.IsFilenameFieldPropMatcher.Matcher.MultiMatchCompound(parsedCompound.IsFilenameField.Value, nextBs, ctxt);
                                                                        }
                                                                        else if (((!parsedCompound.IsFilenameField.HasValue) && (this.IsFilenameFieldPropMatcher.Specified == false)))
                                                                        {
                                                                            itemset_10 = MatchResult.SingleElementSequence(nextBs);
                                                                        }
                                                                        else
                                                                        {
                                                                            // IsFilenameField presence mismatch ends the
                                                                            // sequence.
                                                                            yield break;
                                                                        }
                                                                        foreach (IMatchResult item_13 in itemset_10)
                                                                        {
                                                                            nextBs = item_13;
                                                                            // The attribute list is matched from index 0, and
                                                                            // each of its alternatives extends the bindings
                                                                            // built up by all the enclosing levels.
                                                                            foreach (IMatchResult item_14 in this.FieldAttributesPropMatcher.MultiMatch(0, parsedCompound.FieldAttributes, nextBs, ctxt))
                                                                            {
                                                                                nextBs = item_14;
                                                                                // Results are yielded only at the innermost level,
                                                                                // so every yielded binding set has passed all
                                                                                // fifteen properties.
                                                                                yield return nextBs;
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
            /// Appends a textual form of this matcher to the builder. It lists the properties in
            /// the same order that Match checks them. With two properties the shape would be
            /// "(InfPcTargetField _: ((@`_.Name` :X)&amp;(@`_.BusinessName` :Y)))", where X and Y
            /// are whatever the sub-matchers write.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                // The type name is followed by the binder name, which every property reference
                // below is written against.
                builder.Append("InfPcTargetField _");
                builder.Append(": (");
                builder.Append("(");
                // Each property is written as a parenthesised "@`_.Prop` :" followed by its
                // sub-matcher's own pattern. The groups are joined with '&', so none is written
                // before the first group or after the last.
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BusinessName` :");
                // Optional properties delegate to the OptionMatcher itself, which decides how the
                // specified and unspecified cases are written.
                this.BusinessNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Description` :");
                this.DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                this.DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.KeyType` :");
                this.KeyTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Precision` :");
                this.PrecisionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Scale` :");
                this.ScalePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FieldNumber` :");
                this.FieldNumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Nullable` :");
                this.NullablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PictureText` :");
                this.PictureTextPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ReferencedTable` :");
                this.ReferencedTablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ReferencedField` :");
                this.ReferencedFieldPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Group` :");
                this.GroupPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IsFilenameField` :");
                this.IsFilenameFieldPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FieldAttributes` :");
                // The sequence matcher writes the pattern for the whole attribute list.
                this.FieldAttributesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the parenthesis that groups the conjunction of property patterns.
                builder.Append(")");
                // Closes the outermost parenthesis opened at the start of the method, balancing
                // the output.
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// This class describes a matcher for an AST compound of the type InfPcTargetIndex 
        /// </summary>
        public class InfPcTargetIndexMatcher
            : BaseTypeMatcher
        {
            
            /// <summary>
            /// Name is the required property of an InfPcTargetIndex and is always matched directly.
            /// </summary>
            private IMatcher NamePropMatcher;
            
            /// <summary>
            /// Unique is optional. Its Specified flag must agree with whether the index actually
            /// has a value.
            /// </summary>
            private OptionMatcher UniquePropMatcher;
            
            /// <summary>
            /// Description is optional and follows the same presence rule as Unique.
            /// </summary>
            private OptionMatcher DescriptionPropMatcher;
            
            /// <summary>
            /// Matches the index's field list as a sequence of InfPcNamedElement elements.
            /// </summary>
            private ISeqMatcher<InfPcNamedElement> TargetIndexFieldsPropMatcher;
            
            /// <summary>
            /// Stores the four sub-matchers without checking them. A null one shows up only when a
            /// match or pattern method dereferences it.
            /// </summary>
            public InfPcTargetIndexMatcher(IMatcher NamePropMatcher, OptionMatcher UniquePropMatcher, OptionMatcher DescriptionPropMatcher, ISeqMatcher<InfPcNamedElement> TargetIndexFieldsPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.UniquePropMatcher = UniquePropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.TargetIndexFieldsPropMatcher = TargetIndexFieldsPropMatcher;
            }
            
            /// <summary>
            /// Determines if the given ICompound matches this match definition
            /// </summary>
            /// <returns>An IMatchResult instance indicating if the given object matches the specification and carring the bindings in case it matches</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // Only an InfPcTargetIndex can match. Any other compound, null included, gets
                // Fail.
                if ((compound is InfPcTargetIndex))
                {
                    InfPcTargetIndex parsedCompound = ((InfPcTargetIndex)(compound));
                    // The bare success that each passing property's bindings are combined into.
                    result = new MatchResult(true);
                    IMatchResult subResult = this.NamePropMatcher.MatchCompound(parsedCompound.Name);
                    if ((subResult.Success == false))
                    {
                        // The first failing property's result is returned uncombined, so earlier
                        // bindings are dropped.
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // Present-and-specified uses the inner matcher, absent-and-unspecified
                    // succeeds, and any mismatch fails. For example, an index with Unique set
                    // checked against a pattern with Unique unspecified returns Fail here.
                    if ((parsedCompound.Unique.HasValue && this.UniquePropMatcher.Specified))
                    {
                        subResult = this.UniquePropMatcher.Matcher.MatchCompound(parsedCompound.Unique.Value);
                    }
                    else if (((!parsedCompound.Unique.HasValue) && (this.UniquePropMatcher.Specified == false)))
                    {
                        subResult = new MatchResult(true);
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // Description uses the same presence rule, checked only after Name and Unique
                    // pass.
                    if ((parsedCompound.Description.HasValue && this.DescriptionPropMatcher.Specified))
                    {
                        subResult = this.DescriptionPropMatcher.Matcher.MatchCompound(parsedCompound.Description.Value);
                    }
                    else if (((!parsedCompound.Description.HasValue) && (this.DescriptionPropMatcher.Specified == false)))
                    {
                        subResult = new MatchResult(true);
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // The field list is matched from index 0 by the sequence matcher. Its result
                    // is the last to be combined.
                    subResult = this.TargetIndexFieldsPropMatcher.Match(0, parsedCompound.TargetIndexFields);
                    if ((subResult.Success == false))
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                }
                else
                {
                    // The compound was not an InfPcTargetIndex.
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Enumerates every binding set under which the index matches, nesting Name, Unique,
            /// Description and the field list in that order. Each level continues from the bindings
            /// of the level around it. A wrong-type compound yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Shared across all levels and overwritten by each loop before it is passed
                // inward.
                IMatchResult nextBs = currBs;
                if ((compound is InfPcTargetIndex))
                {
                    InfPcTargetIndex parsedCompound = ((InfPcTargetIndex)(compound));
                    foreach (IMatchResult item_0 in this.NamePropMatcher.MultiMatchCompound(parsedCompound.Name, nextBs, ctxt))
                    {
                        nextBs = item_0;
                        System.Collections.Generic.IEnumerable<IMatchResult> itemset_0 = default;
                        if ((parsedCompound.Unique.HasValue && this.UniquePropMatcher.Specified))
                        {
                            itemset_0 = this.UniquePropMatcher.Matcher.MultiMatchCompound(parsedCompound.Unique.Value, nextBs, ctxt);
                        }
                        else if (((!parsedCompound.Unique.HasValue) && (this.UniquePropMatcher.Specified == false)))
                        {
                            // Both sides agree that Unique is absent, so the current bindings flow
                            // on unchanged.
                            itemset_0 = MatchResult.SingleElementSequence(nextBs);
                        }
                        else
                        {
                            // Leaving the Name loop ends the enumeration, since nothing follows
                            // it. The presence mismatch would repeat for every Name alternative
                            // anyway.
                            break;
                        }
                        foreach (IMatchResult item_1 in itemset_0)
                        {
                            nextBs = item_1;
                            System.Collections.Generic.IEnumerable<IMatchResult> itemset_1 = default;
                            if ((parsedCompound.Description.HasValue && this.DescriptionPropMatcher.Specified))
                            {
                                itemset_1 = this.DescriptionPropMatcher.Matcher.MultiMatchCompound(parsedCompound.Description.Value, nextBs, ctxt);
                            }
                            else if (((!parsedCompound.Description.HasValue) && (this.DescriptionPropMatcher.Specified == false)))
                            {
                                itemset_1 = MatchResult.SingleElementSequence(nextBs);
                            }
                            else
                            {
                                // A Description presence mismatch ends the whole sequence.
                                yield break;
                            }
                            foreach (IMatchResult item_2 in itemset_1)
                            {
                                nextBs = item_2;
                                // Each alternative alignment of the field list, starting at index
                                // 0, extends the current bindings.
                                foreach (IMatchResult item_3 in this.TargetIndexFieldsPropMatcher.MultiMatch(0, parsedCompound.TargetIndexFields, nextBs, ctxt))
                                {
                                    nextBs = item_3;
                                    // Only binding sets that have passed all four properties are
                                    // yielded.
                                    yield return nextBs;
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes "(InfPcTargetIndex _: ((@`_.Name` :…)&amp;(@`_.Unique`
            /// :…)&amp;(@`_.Description` :…)&amp;(@`_.TargetIndexFields` :…)))", with each gap
            /// filled by the sub-matcher's own pattern. The order is the same one Match uses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcTargetIndex _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Unique` :");
                this.UniquePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Description` :");
                this.DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TargetIndexFields` :");
                this.TargetIndexFieldsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// This class describes a matcher for an AST compound of the type InfPcTargetLoadOrder 
        /// </summary>
        public partial class InfPcTargetLoadOrderMatcher
            : BaseTypeMatcher
        {
            
            /// <summary>
            /// TargetInstance is the required property of an InfPcTargetLoadOrder and takes a plain
            /// matcher.
            /// </summary>
            private IMatcher TargetInstancePropMatcher;
            
            /// <summary>
            /// Order is optional, so its matcher carries the Specified flag that says whether the
            /// pattern expects the property to be present.
            /// </summary>
            private OptionMatcher OrderPropMatcher;
            
            /// <summary>
            /// Stores both sub-matchers as given, without null checks.
            /// </summary>
            public InfPcTargetLoadOrderMatcher(IMatcher TargetInstancePropMatcher, OptionMatcher OrderPropMatcher)
            {
                this.TargetInstancePropMatcher = TargetInstancePropMatcher;
                this.OrderPropMatcher = OrderPropMatcher;
            }
        }
    }
}
