/*
 * Decides whether a syntax node is an InfPcFlatFile whose optional properties agree, one by one,
 * with a pattern of property matchers. After the type test, Match walks the properties in a fixed
 * order. For each one, a present value with a specified matcher is handed to that matcher, an
 * absent value with an unspecified matcher passes, and any other pairing fails. The first failing
 * property's result is returned at once, and later properties are not examined. Each passing
 * result is folded into an accumulated result with Combine, and that accumulation is returned only
 * when every property check passes.
 */
namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class InfPcFlatFileMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Returns Fail for anything that is not an InfPcFlatFile, the first failing property
            /// result otherwise, or the combined results of all property checks. An unspecified
            /// property matcher is not a wildcard: it requires the node's property to be absent. So
            /// a node with a FileName never matches a pattern whose FileName matcher is
            /// unspecified.
            /// </summary>
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                // Holds the running outcome; it is assigned on both branches of the type test, so
                // it is definitely set before the final return.
                global::Zenletia.Common.Tools.Matching.IMatchResult result;
                // The type pattern is false for a null compound as well as for any other node
                // type, so both cases end at the Fail branch below.
                if ((compound is global::Snowflake.SnowConvert.InfPc.AST.InfPcFlatFile))
                {
                    // Reused for every property step; each step reassigns it before its Success is
                    // read.
                    global::Zenletia.Common.Tools.Matching.IMatchResult subResult;
                    // Cannot throw, since the type test above already proved the runtime type.
                    global::Snowflake.SnowConvert.InfPc.AST.InfPcFlatFile compoundRes = ((global::Snowflake.SnowConvert.InfPc.AST.InfPcFlatFile)(compound));
                    // Seeds the accumulation with success so that each passing property result can
                    // be combined onto it.
                    result = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Both sides present: the comparison is delegated to this property's matcher,
                    // whose own Success decides the step.
                    if ((compoundRes.FileName.HasValue && this.FileNamePropMatcher.Specified))
                    {
                        // The explicit cast requires the stored FileName value to be an ICompound
                        // at runtime; the sub-matcher then matches it as an ordinary node.
                        subResult = this.FileNamePropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(compoundRes.FileName.Value)));
                    }
                    else if (((compoundRes.FileName.HasValue == false) 
                                && (this.FileNamePropMatcher.Specified == false)))
                    {
                        // Both sides absent counts as agreement and yields a fresh success rather
                        // than calling any matcher.
                        subResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        // Exactly one side is present here. For example, the pattern specifies
                        // FileName but the node has none (HasValue false, Specified true), so
                        // neither earlier branch applies and this step fails.
                        subResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // Returning subResult itself rather than the accumulated result hands the
                    // caller the failing property's own result; FileType and every later property
                    // are skipped.
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    // Reached only on success, so the accumulation never contains a failed step.
                    result = result.Combine(subResult);
                    // Checked only after FileName agreed; the order of these blocks fixes which
                    // property is reported when several would disagree.
                    if ((compoundRes.FileType.HasValue && this.FileTypePropMatcher.Specified))
                    {
                        subResult = this.FileTypePropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(compoundRes.FileType.Value)));
                    }
                    else if (((compoundRes.FileType.HasValue == false) 
                                && (this.FileTypePropMatcher.Specified == false)))
                    {
                        subResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        // Also reached when the node has a FileType but the pattern's matcher is
                        // unspecified, so a pattern that leaves FileType unconstrained rejects
                        // nodes that carry the value.
                        subResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // Delimited follows the same three-way rule; with node Delimited present and
                    // its matcher specified, the sub-matcher's answer alone decides whether
                    // Delimiters is examined next.
                    if ((compoundRes.Delimited.HasValue && this.DelimitedPropMatcher.Specified))
                    {
                        subResult = this.DelimitedPropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(compoundRes.Delimited.Value)));
                    }
                    else if (((compoundRes.Delimited.HasValue == false) 
                                && (this.DelimitedPropMatcher.Specified == false)))
                    {
                        subResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        // Reached when only one side has Delimited, for example node Delimited
                        // absent while the pattern specifies a matcher for it.
                        subResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // Delimiters is compared independently of Delimited; no step here relates the
                    // two, so a pattern may specify one without the other.
                    if ((compoundRes.Delimiters.HasValue && this.DelimitersPropMatcher.Specified))
                    {
                        subResult = this.DelimitersPropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(compoundRes.Delimiters.Value)));
                    }
                    else if (((compoundRes.Delimiters.HasValue == false) 
                                && (this.DelimitersPropMatcher.Specified == false)))
                    {
                        subResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // A Delimiters failure ends the match before RowDelimiter or any later
                    // property is inspected.
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // RowDelimiter is reached only when the five earlier properties all agreed.
                    if ((compoundRes.RowDelimiter.HasValue && this.RowDelimiterPropMatcher.Specified))
                    {
                        subResult = this.RowDelimiterPropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(compoundRes.RowDelimiter.Value)));
                    }
                    else if (((compoundRes.RowDelimiter.HasValue == false) 
                                && (this.RowDelimiterPropMatcher.Specified == false)))
                    {
                        subResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // A RowDelimiter failure returns with DelimitersInBinary and every later
                    // property still unchecked.
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // DelimitersInBinary has its own matcher; agreement on Delimiters says nothing
                    // about this step.
                    if ((compoundRes.DelimitersInBinary.HasValue && this.DelimitersInBinaryPropMatcher.Specified))
                    {
                        subResult = this.DelimitersInBinaryPropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(compoundRes.DelimitersInBinary.Value)));
                    }
                    else if (((compoundRes.DelimitersInBinary.HasValue == false) 
                                && (this.DelimitersInBinaryPropMatcher.Specified == false)))
                    {
                        subResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // QuoteCharacter: a present node value paired with an unspecified matcher
                    // falls through to Fail below.
                    if ((compoundRes.QuoteCharacter.HasValue && this.QuoteCharacterPropMatcher.Specified))
                    {
                        subResult = this.QuoteCharacterPropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(compoundRes.QuoteCharacter.Value)));
                    }
                    else if (((compoundRes.QuoteCharacter.HasValue == false) 
                                && (this.QuoteCharacterPropMatcher.Specified == false)))
                    {
                        subResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // NullCharacter and the following NullCharType are checked as two separate
                    // steps, each with its own matcher and presence test.
                    if ((compoundRes.NullCharacter.HasValue && this.NullCharacterPropMatcher.Specified))
                    {
                        subResult = this.NullCharacterPropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(compoundRes.NullCharacter.Value)));
                    }
                    else if (((compoundRes.NullCharacter.HasValue == false) 
                                && (this.NullCharacterPropMatcher.Specified == false)))
                    {
                        subResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // NullCharType passes without any matcher call when both the node value and
                    // the pattern matcher are absent.
                    if ((compoundRes.NullCharType.HasValue && this.NullCharTypePropMatcher.Specified))
                    {
                        subResult = this.NullCharTypePropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(compoundRes.NullCharType.Value)));
                    }
                    else if (((compoundRes.NullCharType.HasValue == false) 
                                && (this.NullCharTypePropMatcher.Specified == false)))
                    {
                        subResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // StageFileReinit and StageFilePersist are compared in that order; a
                    // disagreement on StageFileReinit hides any disagreement on StageFilePersist.
                    if ((compoundRes.StageFileReinit.HasValue && this.StageFileReinitPropMatcher.Specified))
                    {
                        subResult = this.StageFileReinitPropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(compoundRes.StageFileReinit.Value)));
                    }
                    else if (((compoundRes.StageFileReinit.HasValue == false) 
                                && (this.StageFileReinitPropMatcher.Specified == false)))
                    {
                        subResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // StageFilePersist is reached only when StageFileReinit agreed.
                    if ((compoundRes.StageFilePersist.HasValue && this.StageFilePersistPropMatcher.Specified))
                    {
                        subResult = this.StageFilePersistPropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(compoundRes.StageFilePersist.Value)));
                    }
                    else if (((compoundRes.StageFilePersist.HasValue == false) 
                                && (this.StageFilePersistPropMatcher.Specified == false)))
                    {
                        subResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // Repeatable is delegated to its own matcher when both sides are present; on
                    // failure the sub-matcher's result is returned unchanged.
                    if ((compoundRes.Repeatable.HasValue && this.RepeatablePropMatcher.Specified))
                    {
                        subResult = this.RepeatablePropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(compoundRes.Repeatable.Value)));
                    }
                    else if (((compoundRes.Repeatable.HasValue == false) 
                                && (this.RepeatablePropMatcher.Specified == false)))
                    {
                        subResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // ConsecDelimitersAsOne and MultiDelimitersAsAnd are separate steps; this
                    // block runs only after every earlier property agreed.
                    if ((compoundRes.ConsecDelimitersAsOne.HasValue && this.ConsecDelimitersAsOnePropMatcher.Specified))
                    {
                        subResult = this.ConsecDelimitersAsOnePropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(compoundRes.ConsecDelimitersAsOne.Value)));
                    }
                    else if (((compoundRes.ConsecDelimitersAsOne.HasValue == false) 
                                && (this.ConsecDelimitersAsOnePropMatcher.Specified == false)))
                    {
                        subResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    // Each success is folded in before the next property is tried, so the
                    // accumulation reflects every property checked so far.
                    result = result.Combine(subResult);
                    // MultiDelimitersAsAnd uses the same rule: both sides absent succeeds, both
                    // present delegates, and a lone side fails.
                    if ((compoundRes.MultiDelimitersAsAnd.HasValue && this.MultiDelimitersAsAndPropMatcher.Specified))
                    {
                        subResult = this.MultiDelimitersAsAndPropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(compoundRes.MultiDelimitersAsAnd.Value)));
                    }
                    else if (((compoundRes.MultiDelimitersAsAnd.HasValue == false) 
                                && (this.MultiDelimitersAsAndPropMatcher.Specified == false)))
                    {
                        subResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // StripTrailingBlanks: absent on the node and unspecified in the pattern
                    // counts as a match without calling a matcher.
                    if ((compoundRes.StripTrailingBlanks.HasValue && this.StripTrailingBlanksPropMatcher.Specified))
                    {
                        subResult = this.StripTrailingBlanksPropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(compoundRes.StripTrailingBlanks.Value)));
                    }
                    else if (((compoundRes.StripTrailingBlanks.HasValue == false) 
                                && (this.StripTrailingBlanksPropMatcher.Specified == false)))
                    {
                        subResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // PadBytes, SkipLeadingBytes and SkipTrailingBytes follow as three independent
                    // steps, each ending the match on its own failure.
                    if ((compoundRes.PadBytes.HasValue && this.PadBytesPropMatcher.Specified))
                    {
                        subResult = this.PadBytesPropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(compoundRes.PadBytes.Value)));
                    }
                    else if (((compoundRes.PadBytes.HasValue == false) 
                                && (this.PadBytesPropMatcher.Specified == false)))
                    {
                        subResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // SkipLeadingBytes runs only after PadBytes agreed.
                    if ((compoundRes.SkipLeadingBytes.HasValue && this.SkipLeadingBytesPropMatcher.Specified))
                    {
                        subResult = this.SkipLeadingBytesPropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(compoundRes.SkipLeadingBytes.Value)));
                    }
                    else if (((compoundRes.SkipLeadingBytes.HasValue == false) 
                                && (this.SkipLeadingBytesPropMatcher.Specified == false)))
                    {
                        subResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // SkipTrailingBytes is matched separately from SkipLeadingBytes; agreement on
                    // one implies nothing about the other.
                    if ((compoundRes.SkipTrailingBytes.HasValue && this.SkipTrailingBytesPropMatcher.Specified))
                    {
                        subResult = this.SkipTrailingBytesPropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(compoundRes.SkipTrailingBytes.Value)));
                    }
                    else if (((compoundRes.SkipTrailingBytes.HasValue == false) 
                                && (this.SkipTrailingBytesPropMatcher.Specified == false)))
                    {
                        subResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // LineSequential is checked after the byte-skipping properties; its position
                    // only affects which failure is reported first.
                    if ((compoundRes.LineSequential.HasValue && this.LineSequentialPropMatcher.Specified))
                    {
                        subResult = this.LineSequentialPropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(compoundRes.LineSequential.Value)));
                    }
                    else if (((compoundRes.LineSequential.HasValue == false) 
                                && (this.LineSequentialPropMatcher.Specified == false)))
                    {
                        subResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // KeepEscapeChar is compared before EscapeCharacter, so a mismatch here
                    // returns before the escape character itself is examined.
                    if ((compoundRes.KeepEscapeChar.HasValue && this.KeepEscapeCharPropMatcher.Specified))
                    {
                        subResult = this.KeepEscapeCharPropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(compoundRes.KeepEscapeChar.Value)));
                    }
                    else if (((compoundRes.KeepEscapeChar.HasValue == false) 
                                && (this.KeepEscapeCharPropMatcher.Specified == false)))
                    {
                        subResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // ShiftSensitiveData: a node value that is present with a specified matcher
                    // sends the value to the sub-matcher.
                    if ((compoundRes.ShiftSensitiveData.HasValue && this.ShiftSensitiveDataPropMatcher.Specified))
                    {
                        subResult = this.ShiftSensitiveDataPropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(compoundRes.ShiftSensitiveData.Value)));
                    }
                    else if (((compoundRes.ShiftSensitiveData.HasValue == false) 
                                && (this.ShiftSensitiveDataPropMatcher.Specified == false)))
                    {
                        subResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // EscapeCharacter is matched on its own; nothing ties it to the KeepEscapeChar
                    // result above.
                    if ((compoundRes.EscapeCharacter.HasValue && this.EscapeCharacterPropMatcher.Specified))
                    {
                        subResult = this.EscapeCharacterPropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(compoundRes.EscapeCharacter.Value)));
                    }
                    else if (((compoundRes.EscapeCharacter.HasValue == false) 
                                && (this.EscapeCharacterPropMatcher.Specified == false)))
                    {
                        subResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // SkipRows: one side present and the other absent yields Fail, which is
                    // returned without checking CodePage.
                    if ((compoundRes.SkipRows.HasValue && this.SkipRowsPropMatcher.Specified))
                    {
                        subResult = this.SkipRowsPropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(compoundRes.SkipRows.Value)));
                    }
                    else if (((compoundRes.SkipRows.HasValue == false) 
                                && (this.SkipRowsPropMatcher.Specified == false)))
                    {
                        subResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // CodePage is the last property checked; passing it means all property steps
                    // agreed.
                    if ((compoundRes.CodePage.HasValue && this.CodePagePropMatcher.Specified))
                    {
                        subResult = this.CodePagePropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(compoundRes.CodePage.Value)));
                    }
                    else if (((compoundRes.CodePage.HasValue == false) 
                                && (this.CodePagePropMatcher.Specified == false)))
                    {
                        // CodePage absent on the node and unspecified in the pattern passes here,
                        // after which no property remains to check.
                        subResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    // Final fold; result now holds the seed combined with every property's
                    // successful result.
                    result = result.Combine(subResult);
                }
                else
                {
                    // Any compound that is not an InfPcFlatFile, null included, fails without
                    // consulting a property matcher.
                    result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                // Reached either with Fail from the type test or with the fully combined success;
                // property failures have already returned above.
                return result;
            }
        }
    }
}
