/*
 * Matchers for a group of AST node types that test a compound's runtime type and then check its
 * properties through sub-matchers passed to their constructors. Match gives one combined result
 * and returns the first failing property's result unchanged. MultiMatchCompound threads a binding
 * state, starting from currBs, through the property matchers as nested lazy sequences and yields
 * one state per combination of alternative matches. GenerateMatchinePattern writes a bracketed
 * pattern text into a StringBuilder, with one section per property. Optional properties go through
 * OptionMatcher, and a two-way choice property goes through ChoiceMatcher, keyed by Kind.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class TdReplaceTriggerStartMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Yields nothing for any compound that is not a TdReplaceTriggerStart. Otherwise it
        /// yields, in order, every state the Name matcher produces when started from currBs, so the
        /// result count equals the Name matcher's count.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound,
            IMatchResult currBs,
            IMatchContext ctxt
        )
        {
            // lastBs carries the binding state into the next property step; it starts as the
            // caller's state and is replaced by each sub-match before that sub-match is yielded.
            IMatchResult lastBs = currBs;
            if (compound is not TdReplaceTriggerStart)
            {
                // An empty sequence signals that no match exists; callers iterating the result
                // simply see zero states rather than a failure object.
                yield break;
            }
            var tdReplaceTriggerStart = (TdReplaceTriggerStart)compound;
            foreach (
                var match_1 in NamePropMatcher.MultiMatchCompound(
                    tdReplaceTriggerStart.Name,
                    lastBs,
                    ctxt
                )
            )
            {
                // Every sub-match is passed through unchanged, so bindings made by the Name
                // matcher reach the caller as they are.
                lastBs = match_1;
                yield return lastBs;
            }
        }

        /// <summary>
        /// With a Name matcher that writes X, the text appended is "(TdReplaceTriggerStart _:
        /// ((@`_.Name` :X)))". The three opening brackets are closed by the three final appends, so
        /// their counts must stay in step if a section is added.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdReplaceTriggerStart _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a TdSetTriggeredStatement whose SetClause satisfies the compound matcher given to
    /// the constructor.
    /// </summary>
    public class TdSetTriggeredStatementMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// The sub-matcher for the SetClause property; it is used by Match, MultiMatchCompound and
        /// pattern generation alike.
        /// </summary>
        private IMatcher SetClausePropMatcher;

        public TdSetTriggeredStatementMatcher(IMatcher SetClausePropMatcher)
        {
            this.SetClausePropMatcher = SetClausePropMatcher;
        }

        /// <summary>
        /// Type check first. The SetClause is then matched as a compound, and a success is merged
        /// into a fresh success result through Combine.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is not TdSetTriggeredStatement)
            {
                return MatchResult.Fail;
            }
            var tdSetTriggeredStatement = (TdSetTriggeredStatement)compound;
            // A fresh success result is the base that the property results are combined onto; the
            // node type itself adds nothing else to the result.
            var result = new MatchResult(true);
            var matchResult_1 = SetClausePropMatcher.MatchCompound(
                tdSetTriggeredStatement.SetClause
            );
            if (!matchResult_1.Success)
            {
                // The sub-matcher's own failing result is returned instead of MatchResult.Fail, so
                // whatever that result carries is kept for the caller.
                return matchResult_1;
            }
            return result.Combine(matchResult_1);
        }

        /// <summary>
        /// Same shape as the Name-based matcher above: a wrong type gives an empty sequence,
        /// otherwise every SetClause match that starts from currBs is yielded.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound,
            IMatchResult currBs,
            IMatchContext ctxt
        )
        {
            IMatchResult lastBs = currBs;
            if (compound is not TdSetTriggeredStatement)
            {
                yield break;
            }
            var tdSetTriggeredStatement = (TdSetTriggeredStatement)compound;
            foreach (
                var match_2 in SetClausePropMatcher.MultiMatchCompound(
                    tdSetTriggeredStatement.SetClause,
                    lastBs,
                    ctxt
                )
            )
            {
                lastBs = match_2;
                yield return lastBs;
            }
        }

        /// <summary>
        /// Produces "(TdSetTriggeredStatement _: ((@`_.SetClause` :X)))", where X is the SetClause
        /// matcher's own pattern.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdSetTriggeredStatement _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.SetClause` :");
            SetClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a TdTriggerOrder by its Number property, which is handled as an atom rather than as
    /// a compound.
    /// </summary>
    public class TdTriggerOrderMatcher : BaseTypeMatcher
    {
        private IMatcher NumberPropMatcher;

        public TdTriggerOrderMatcher(IMatcher NumberPropMatcher)
        {
            this.NumberPropMatcher = NumberPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is not TdTriggerOrder)
            {
                return MatchResult.Fail;
            }
            var tdTriggerOrder = (TdTriggerOrder)compound;
            var result = new MatchResult(true);
            // MatchAtom is used because Number is an atomic value. Switching to MatchCompound
            // would route it through the compound path that the other matchers use.
            var matchResult_5 = NumberPropMatcher.MatchAtom(tdTriggerOrder.Number);
            if (!matchResult_5.Success)
            {
                return matchResult_5;
            }
            return result.Combine(matchResult_5);
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound,
            IMatchResult currBs,
            IMatchContext ctxt
        )
        {
            IMatchResult lastBs = currBs;
            if (compound is not TdTriggerOrder)
            {
                yield break;
            }
            var tdTriggerOrder = (TdTriggerOrder)compound;
            // The multi-match path uses MultiMatchAtom for the same atomic Number, so each of its
            // alternative states is yielded in turn.
            foreach (
                var match_6 in NumberPropMatcher.MultiMatchAtom(
                    tdTriggerOrder.Number,
                    lastBs,
                    ctxt
                )
            )
            {
                lastBs = match_6;
                yield return lastBs;
            }
        }

        /// <summary>
        /// Produces "(TdTriggerOrder _: ((@`_.Number` :X)))", where X is the Number matcher's
        /// pattern.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdTriggerOrder _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Number` :");
            NumberPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// A matcher for a node type with no matched properties, so a correct runtime type is the whole
    /// test.
    /// </summary>
    public class TdCurrentValidTimeOptionMatcher : BaseTypeMatcher
    {
        public TdCurrentValidTimeOptionMatcher() { }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is not TdCurrentValidTimeOption)
            {
                return MatchResult.Fail;
            }
            // There are no properties to combine, so a bare success is returned.
            return new MatchResult(true);
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound,
            IMatchResult currBs,
            IMatchContext ctxt
        )
        {
            IMatchResult lastBs = currBs;
            if (compound is not TdCurrentValidTimeOption)
            {
                yield break;
            }
            // Yields the incoming state exactly once: a match adds no bindings, and the caller's
            // state passes through unchanged.
            yield return lastBs;
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            // There is no property section, so the pattern is just "(TdCurrentValidTimeOption _)".
            builder.Append("(");
            builder.Append("TdCurrentValidTimeOption _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Type-only matcher like the one above: success or a single pass-through state when the type
    /// fits, and failure or an empty sequence otherwise.
    /// </summary>
    public class TdNonSequencedValidTimeOptionMatcher : BaseTypeMatcher
    {
        public TdNonSequencedValidTimeOptionMatcher() { }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is not TdNonSequencedValidTimeOption)
            {
                return MatchResult.Fail;
            }
            return new MatchResult(true);
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound,
            IMatchResult currBs,
            IMatchContext ctxt
        )
        {
            IMatchResult lastBs = currBs;
            if (compound is not TdNonSequencedValidTimeOption)
            {
                yield break;
            }
            yield return lastBs;
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            // Produces "(TdNonSequencedValidTimeOption _)" with no property part.
            builder.Append("(");
            builder.Append("TdNonSequencedValidTimeOption _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Type-only matcher for TdNonTemporalOption, behaving exactly like the other option matchers
    /// in this file.
    /// </summary>
    public class TdNonTemporalOptionMatcher : BaseTypeMatcher
    {
        public TdNonTemporalOptionMatcher() { }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is not TdNonTemporalOption)
            {
                return MatchResult.Fail;
            }
            return new MatchResult(true);
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound,
            IMatchResult currBs,
            IMatchContext ctxt
        )
        {
            IMatchResult lastBs = currBs;
            if (compound is not TdNonTemporalOption)
            {
                yield break;
            }
            // A single unchanged state, so a caller chaining this after other matchers keeps their
            // bindings.
            yield return lastBs;
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdNonTemporalOption _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Type-only matcher for TdSequencedValidTimeOption, with the same pass-through behaviour as
    /// the other option matchers.
    /// </summary>
    public class TdSequencedValidTimeOptionMatcher : BaseTypeMatcher
    {
        public TdSequencedValidTimeOptionMatcher() { }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is not TdSequencedValidTimeOption)
            {
                return MatchResult.Fail;
            }
            return new MatchResult(true);
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound,
            IMatchResult currBs,
            IMatchContext ctxt
        )
        {
            IMatchResult lastBs = currBs;
            if (compound is not TdSequencedValidTimeOption)
            {
                yield break;
            }
            yield return lastBs;
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            // Produces "(TdSequencedValidTimeOption _)".
            builder.Append("(");
            builder.Append("TdSequencedValidTimeOption _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a TdNewTableTransition by its AsClause compound; the two transition matchers that
    /// follow have the same structure for their own node types.
    /// </summary>
    public class TdNewTableTransitionMatcher : BaseTypeMatcher
    {
        private IMatcher AsClausePropMatcher;

        public TdNewTableTransitionMatcher(IMatcher AsClausePropMatcher)
        {
            this.AsClausePropMatcher = AsClausePropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is not TdNewTableTransition)
            {
                return MatchResult.Fail;
            }
            var tdNewTableTransition = (TdNewTableTransition)compound;
            // The AsClause result is merged onto this base only when it succeeds.
            var result = new MatchResult(true);
            var matchResult_15 = AsClausePropMatcher.MatchCompound(
                tdNewTableTransition.AsClause
            );
            if (!matchResult_15.Success)
            {
                return matchResult_15;
            }
            return result.Combine(matchResult_15);
        }

        /// <summary>
        /// Every AsClause match that starts from currBs is yielded; a wrong node type yields none.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound,
            IMatchResult currBs,
            IMatchContext ctxt
        )
        {
            IMatchResult lastBs = currBs;
            if (compound is not TdNewTableTransition)
            {
                yield break;
            }
            var tdNewTableTransition = (TdNewTableTransition)compound;
            foreach (
                var match_16 in AsClausePropMatcher.MultiMatchCompound(
                    tdNewTableTransition.AsClause,
                    lastBs,
                    ctxt
                )
            )
            {
                lastBs = match_16;
                yield return lastBs;
            }
        }

        /// <summary>
        /// Produces "(TdNewTableTransition _: ((@`_.AsClause` :X)))".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdNewTableTransition _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.AsClause` :");
            AsClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Same AsClause-based matching as the previous matcher, but the type test accepts
    /// TdOldNewTableTransition.
    /// </summary>
    public class TdOldNewTableTransitionMatcher : BaseTypeMatcher
    {
        private IMatcher AsClausePropMatcher;

        public TdOldNewTableTransitionMatcher(IMatcher AsClausePropMatcher)
        {
            this.AsClausePropMatcher = AsClausePropMatcher;
        }

        /// <summary>
        /// Type test, then AsClause as a compound. A failure is returned as the sub-matcher
        /// produced it.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is not TdOldNewTableTransition)
            {
                return MatchResult.Fail;
            }
            var tdOldNewTableTransition = (TdOldNewTableTransition)compound;
            var result = new MatchResult(true);
            var matchResult_18 = AsClausePropMatcher.MatchCompound(
                tdOldNewTableTransition.AsClause
            );
            if (!matchResult_18.Success)
            {
                return matchResult_18;
            }
            return result.Combine(matchResult_18);
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound,
            IMatchResult currBs,
            IMatchContext ctxt
        )
        {
            IMatchResult lastBs = currBs;
            if (compound is not TdOldNewTableTransition)
            {
                yield break;
            }
            var tdOldNewTableTransition = (TdOldNewTableTransition)compound;
            foreach (
                var match_19 in AsClausePropMatcher.MultiMatchCompound(
                    tdOldNewTableTransition.AsClause,
                    lastBs,
                    ctxt
                )
            )
            {
                lastBs = match_19;
                yield return lastBs;
            }
        }

        /// <summary>
        /// Produces "(TdOldNewTableTransition _: ((@`_.AsClause` :X)))".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdOldNewTableTransition _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.AsClause` :");
            AsClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Same AsClause-based matching again, with the type test for TdOldTableTransition.
    /// </summary>
    public class TdOldTableTransitionMatcher : BaseTypeMatcher
    {
        private IMatcher AsClausePropMatcher;

        public TdOldTableTransitionMatcher(IMatcher AsClausePropMatcher)
        {
            this.AsClausePropMatcher = AsClausePropMatcher;
        }

        /// <summary>
        /// Type test, then AsClause as a compound. The combined result on success mirrors the two
        /// transition matchers above.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is not TdOldTableTransition)
            {
                return MatchResult.Fail;
            }
            var tdOldTableTransition = (TdOldTableTransition)compound;
            var result = new MatchResult(true);
            var matchResult_21 = AsClausePropMatcher.MatchCompound(
                tdOldTableTransition.AsClause
            );
            if (!matchResult_21.Success)
            {
                return matchResult_21;
            }
            return result.Combine(matchResult_21);
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound,
            IMatchResult currBs,
            IMatchContext ctxt
        )
        {
            IMatchResult lastBs = currBs;
            if (compound is not TdOldTableTransition)
            {
                yield break;
            }
            var tdOldTableTransition = (TdOldTableTransition)compound;
            foreach (
                var match_22 in AsClausePropMatcher.MultiMatchCompound(
                    tdOldTableTransition.AsClause,
                    lastBs,
                    ctxt
                )
            )
            {
                lastBs = match_22;
                yield return lastBs;
            }
        }

        /// <summary>
        /// Produces "(TdOldTableTransition _: ((@`_.AsClause` :X)))".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdOldTableTransition _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.AsClause` :");
            AsClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a TdCharacterSetOrStorageFormat whose Value holds one of two alternatives, told
    /// apart by Kind.
    /// </summary>
    public class TdCharacterSetOrStorageFormatMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// The ChoiceMatcher supplies both the Kind it expects and the single Matcher applied to
        /// whichever alternative that Kind selects.
        /// </summary>
        private ChoiceMatcher ValuePropMatcher;

        public TdCharacterSetOrStorageFormatMatcher(ChoiceMatcher ValuePropMatcher)
        {
            this.ValuePropMatcher = ValuePropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is not TdCharacterSetOrStorageFormat)
            {
                return MatchResult.Fail;
            }
            var tdCharacterSetOrStorageFormat = (TdCharacterSetOrStorageFormat)compound;
            var result = new MatchResult(true);
            IMatchResult matchResult_24;
            // The value's Kind must equal the matcher's Kind before any sub-match runs. Example:
            // Value.Kind 2 with a matcher of Kind 2 sends Value2 to the Matcher, while Value.Kind
            // 1 against a matcher of Kind 2 fails without calling the Matcher.
            if (tdCharacterSetOrStorageFormat.Value.Kind == ValuePropMatcher.Kind)
            {
                // Kind 1 selects Value1 and Kind 2 selects Value2; both go to the same Matcher.
                if (tdCharacterSetOrStorageFormat.Value.Kind == 1)
                {
                    matchResult_24 = ValuePropMatcher.Matcher.MatchCompound(
                        tdCharacterSetOrStorageFormat.Value.Value1
                    );
                }
                else if (tdCharacterSetOrStorageFormat.Value.Kind == 2)
                {
                    matchResult_24 = ValuePropMatcher.Matcher.MatchCompound(
                        tdCharacterSetOrStorageFormat.Value.Value2
                    );
                }
                else
                {
                    // A Kind other than 1 or 2 fails even when it equals the matcher's Kind,
                    // because there is no field to read for it.
                    matchResult_24 = MatchResult.Fail;
                }
            }
            else
            {
                // A Kind mismatch is a plain failure rather than a sub-matcher result.
                matchResult_24 = MatchResult.Fail;
            }
            if (!matchResult_24.Success)
            {
                return matchResult_24;
            }
            return result.Combine(matchResult_24);
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound,
            IMatchResult currBs,
            IMatchContext ctxt
        )
        {
            IMatchResult lastBs = currBs;
            if (compound is not TdCharacterSetOrStorageFormat)
            {
                yield break;
            }
            var tdCharacterSetOrStorageFormat = (TdCharacterSetOrStorageFormat)compound;
            // A Kind mismatch ends the sequence before any sub-matching, which gives zero states.
            if (tdCharacterSetOrStorageFormat.Value.Kind != ValuePropMatcher.Kind)
            {
                yield break;
            }
            IEnumerable<IMatchResult> matchResult_25;
            // The alternative is chosen exactly as in Match. Only the selected value is enumerated
            // from the current state.
            if (tdCharacterSetOrStorageFormat.Value.Kind == 1)
            {
                matchResult_25 = ValuePropMatcher.Matcher.MultiMatchCompound(
                    tdCharacterSetOrStorageFormat.Value.Value1,
                    lastBs,
                    ctxt
                );
            }
            else if (tdCharacterSetOrStorageFormat.Value.Kind == 2)
            {
                matchResult_25 = ValuePropMatcher.Matcher.MultiMatchCompound(
                    tdCharacterSetOrStorageFormat.Value.Value2,
                    lastBs,
                    ctxt
                );
            }
            else
            {
                // Unknown kinds also give an empty sequence, matching the failure in Match.
                yield break;
            }
            // Every state from the chosen alternative's matcher is yielded in order.
            foreach (var match_26 in matchResult_25)
            {
                lastBs = match_26;
                yield return lastBs;
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdCharacterSetOrStorageFormat _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Value` :");
            // The ChoiceMatcher writes its own pattern for the Value section, so the alternative
            // text comes from it and not from this method.
            ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a TdDatasetType against four properties in a fixed order: Length, InLineLength,
    /// StorageFormat and CharacterSet. Three of them are optional and StorageFormat is required.
    /// </summary>
    public class TdDatasetTypeMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Each OptionMatcher records through Specified whether the pattern expects a value; when
        /// it does, its Matcher checks that value.
        /// </summary>
        private OptionMatcher LengthPropMatcher;
        private OptionMatcher InLineLengthPropMatcher;
        /// <summary>
        /// StorageFormat is a plain matcher because the property is always matched, never tested
        /// for presence.
        /// </summary>
        private IMatcher StorageFormatPropMatcher;
        private OptionMatcher CharacterSetPropMatcher;

        public TdDatasetTypeMatcher(
            OptionMatcher LengthPropMatcher,
            OptionMatcher InLineLengthPropMatcher,
            IMatcher StorageFormatPropMatcher,
            OptionMatcher CharacterSetPropMatcher
        )
        {
            this.LengthPropMatcher = LengthPropMatcher;
            this.InLineLengthPropMatcher = InLineLengthPropMatcher;
            this.StorageFormatPropMatcher = StorageFormatPropMatcher;
            this.CharacterSetPropMatcher = CharacterSetPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is not TdDatasetType)
            {
                return MatchResult.Fail;
            }
            var tdDatasetType = (TdDatasetType)compound;
            var result = new MatchResult(true);
            IMatchResult matchResult_28;
            // The presence rule: a value present with Specified true runs the sub-matcher, and a
            // value absent with Specified false succeeds. Any one-sided case fails; for example,
            // an absent Length against a Specified matcher returns Fail.
            if (tdDatasetType.Length.HasValue && LengthPropMatcher.Specified)
            {
                matchResult_28 = LengthPropMatcher.Matcher.MatchCompound(
                    tdDatasetType.Length.Value
                );
            }
            else if (!tdDatasetType.Length.HasValue && !LengthPropMatcher.Specified)
            {
                matchResult_28 = new MatchResult(true);
            }
            else
            {
                matchResult_28 = MatchResult.Fail;
            }
            if (!matchResult_28.Success)
            {
                return matchResult_28;
            }
            // combined gathers the successful results in property order. A later failure returns
            // only that failing result and drops what was combined so far.
            IMatchResult combined = result.Combine(matchResult_28);
            // InLineLength follows the same presence rule as Length, and only after Length has
            // succeeded.
            if (tdDatasetType.InLineLength.HasValue && InLineLengthPropMatcher.Specified)
            {
                matchResult_28 = InLineLengthPropMatcher.Matcher.MatchCompound(
                    tdDatasetType.InLineLength.Value
                );
            }
            else if (
                !tdDatasetType.InLineLength.HasValue && !InLineLengthPropMatcher.Specified
            )
            {
                matchResult_28 = new MatchResult(true);
            }
            else
            {
                matchResult_28 = MatchResult.Fail;
            }
            if (!matchResult_28.Success)
            {
                return matchResult_28;
            }
            combined = combined.Combine(matchResult_28);
            // StorageFormat has no presence check and is matched directly as a compound.
            matchResult_28 = StorageFormatPropMatcher.MatchCompound(
                tdDatasetType.StorageFormat
            );
            if (!matchResult_28.Success)
            {
                return matchResult_28;
            }
            combined = combined.Combine(matchResult_28);
            // CharacterSet is checked last under the same presence rule. Its success is the final
            // piece combined into the returned result.
            if (tdDatasetType.CharacterSet.HasValue && CharacterSetPropMatcher.Specified)
            {
                matchResult_28 = CharacterSetPropMatcher.Matcher.MatchCompound(
                    tdDatasetType.CharacterSet.Value
                );
            }
            else if (
                !tdDatasetType.CharacterSet.HasValue && !CharacterSetPropMatcher.Specified
            )
            {
                matchResult_28 = new MatchResult(true);
            }
            else
            {
                matchResult_28 = MatchResult.Fail;
            }
            if (!matchResult_28.Success)
            {
                return matchResult_28;
            }
            return combined.Combine(matchResult_28);
        }

        /// <summary>
        /// Nests one loop per property in the same order as Match and yields a state only from the
        /// innermost loop. The yield count is the product of the per-property counts; for example,
        /// 2 Length states, 1 InLineLength state, 3 StorageFormat states and 1 CharacterSet state
        /// give 6 yields.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound,
            IMatchResult currBs,
            IMatchContext ctxt
        )
        {
            IMatchResult lastBs = currBs;
            if (compound is not TdDatasetType)
            {
                yield break;
            }
            var tdDatasetType = (TdDatasetType)compound;
            IEnumerable<IMatchResult> matchResult_29;
            if (tdDatasetType.Length.HasValue && LengthPropMatcher.Specified)
            {
                matchResult_29 = LengthPropMatcher.Matcher.MultiMatchCompound(
                    tdDatasetType.Length.Value,
                    lastBs,
                    ctxt
                );
            }
            else if (!tdDatasetType.Length.HasValue && !LengthPropMatcher.Specified)
            {
                // An absent, unspecified Length contributes the current state once, so the nesting
                // below runs unchanged with no binding added.
                matchResult_29 = MatchResult.SingleElementSequence(lastBs);
            }
            else
            {
                // A presence mismatch ends the whole enumeration, so nothing is yielded for this
                // node.
                yield break;
            }
            foreach (var match_30 in matchResult_29)
            {
                // Each loop level resets lastBs from its own iteration variable. State left by a
                // deeper level's previous pass therefore never leaks into the next alternative at
                // this level.
                lastBs = match_30;
                IEnumerable<IMatchResult> matchResult_31;
                if (tdDatasetType.InLineLength.HasValue && InLineLengthPropMatcher.Specified)
                {
                    matchResult_31 = InLineLengthPropMatcher.Matcher.MultiMatchCompound(
                        tdDatasetType.InLineLength.Value,
                        lastBs,
                        ctxt
                    );
                }
                else if (
                    !tdDatasetType.InLineLength.HasValue && !InLineLengthPropMatcher.Specified
                )
                {
                    matchResult_31 = MatchResult.SingleElementSequence(lastBs);
                }
                else
                {
                    // This condition depends only on the node and the matcher, so on the first
                    // Length state it ends the enumeration before anything has been yielded.
                    yield break;
                }
                foreach (var match_32 in matchResult_31)
                {
                    lastBs = match_32;
                    // StorageFormat is required, so its alternatives are enumerated directly from
                    // the state reached after Length and InLineLength.
                    foreach (
                        var match_33 in StorageFormatPropMatcher.MultiMatchCompound(
                            tdDatasetType.StorageFormat,
                            lastBs,
                            ctxt
                        )
                    )
                    {
                        lastBs = match_33;
                        IEnumerable<IMatchResult> matchResult_34;
                        if (
                            tdDatasetType.CharacterSet.HasValue
                            && CharacterSetPropMatcher.Specified
                        )
                        {
                            matchResult_34 =
                                CharacterSetPropMatcher.Matcher.MultiMatchCompound(
                                    tdDatasetType.CharacterSet.Value,
                                    lastBs,
                                    ctxt
                                );
                        }
                        else if (
                            !tdDatasetType.CharacterSet.HasValue
                            && !CharacterSetPropMatcher.Specified
                        )
                        {
                            // An absent, unspecified CharacterSet passes the StorageFormat state
                            // straight through to be yielded.
                            matchResult_34 =
                                MatchResult.SingleElementSequence(lastBs);
                        }
                        else
                        {
                            // A CharacterSet presence mismatch is reached only inside the
                            // StorageFormat loop. If StorageFormat yields no states, the sequence
                            // is empty anyway.
                            yield break;
                        }
                        foreach (var match_35 in matchResult_34)
                        {
                            lastBs = match_35;
                            yield return lastBs;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The four property sections are joined with "&amp;", giving "(TdDatasetType _:
        /// ((@`_.Length` :A)&amp;(@`_.InLineLength` :B)&amp;(@`_.StorageFormat`
        /// :C)&amp;(@`_.CharacterSet` :D)))", where A to D are the sub-matchers' patterns.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdDatasetType _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Length` :");
            LengthPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.InLineLength` :");
            InLineLengthPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.StorageFormat` :");
            StorageFormatPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.CharacterSet` :");
            CharacterSetPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    public partial class TdInLineLengthMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// The matcher for the LengthValue property, which is matched as an atom.
        /// </summary>
        private IMatcher LengthValuePropMatcher;

        public TdInLineLengthMatcher(IMatcher LengthValuePropMatcher)
        {
            this.LengthValuePropMatcher = LengthValuePropMatcher;
        }

        /// <summary>
        /// Type test first; LengthValue is then matched as an atom, and a success is combined onto
        /// a fresh success result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is not TdInLineLength)
            {
                return MatchResult.Fail;
            }
            var tdInLineLength = (TdInLineLength)compound;
            var result = new MatchResult(true);
            // MatchAtom is used because LengthValue is atomic, like Number in the trigger order
            // matcher. A failure is returned as the sub-matcher produced it.
            var matchResult_36 = LengthValuePropMatcher.MatchAtom(tdInLineLength.LengthValue);
            if (!matchResult_36.Success)
            {
                return matchResult_36;
            }
            return result.Combine(matchResult_36);
        }
    }
}
