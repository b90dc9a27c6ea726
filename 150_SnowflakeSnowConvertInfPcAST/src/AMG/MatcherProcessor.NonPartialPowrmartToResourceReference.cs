/*
 * Matches InfPc tree nodes of five kinds against patterns built from per-property sub-matchers,
 * with each matcher a public class nested in the abstract MatcherProcessor. Each matcher receives
 * one sub-matcher per node property through its constructor and keeps it in a field. Match tests
 * the node's runtime type, runs the sub-matchers in a fixed property order, stops at the first
 * failure and folds each success into a running result with Combine. MultiMatchCompound walks the
 * same properties lazily, handing each alternative result down as the starting state of the next
 * property, so every combination the sub-matchers produce is yielded. GenerateMatchinePattern
 * writes a textual form of the same pattern, property by property, in that same order.
 */
using Zenletia.Common.AMG;
using Zenletia.Common.AMG.Templates;
using Zenletia.Common.AST;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
/// <summary>
/// Excludes the processor class from code coverage measurement. The class is abstract, but the
/// matcher classes nested in it are public and are built directly from their property sub-matchers.
/// </summary>
[ExcludeFromCodeCoverage]
 public abstract class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        /// <summary>
        /// Matches an InfPcPowrmart node on four properties. CreationDate and RepositoryVersion are
        /// matched with no presence check, Repositories goes to a sequence matcher, and
        /// ParseFailureReason is optional, so it goes through an OptionMatcher.
        /// </summary>
        public class InfPcPowrmartMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Plain sub-matchers such as this one and RepositoryVersionPropMatcher are applied
            /// straight to the property value, so the pattern cannot express an absent value for
            /// them.
            /// </summary>
            private IMatcher CreationDatePropMatcher;
            private IMatcher RepositoryVersionPropMatcher;
            /// <summary>
            /// Receives the whole Repositories list in one call, with 0 as the first argument, from
            /// both Match and MultiMatchCompound. How the elements pair with sub-patterns is
            /// decided inside the ISeqMatcher.
            /// </summary>
            private ISeqMatcher<InfPcRepository> RepositoriesPropMatcher;
            /// <summary>
            /// Specified says whether the pattern expects a ParseFailureReason at all. Matcher is
            /// the inner sub-matcher, consulted only when both the pattern and the node have a
            /// value.
            /// </summary>
            private OptionMatcher ParseFailureReasonPropMatcher;
            /// <summary>
            /// Stores the sub-matchers as given, without checks. All four must be non-null, because
            /// every method below dereferences them directly.
            /// </summary>
            public InfPcPowrmartMatcher(IMatcher CreationDatePropMatcher, IMatcher RepositoryVersionPropMatcher, ISeqMatcher<InfPcRepository> RepositoriesPropMatcher, OptionMatcher ParseFailureReasonPropMatcher) : base()
            {
                this.CreationDatePropMatcher = CreationDatePropMatcher;
                this.RepositoryVersionPropMatcher = RepositoryVersionPropMatcher;
                this.RepositoriesPropMatcher = RepositoriesPropMatcher;
                this.ParseFailureReasonPropMatcher = ParseFailureReasonPropMatcher;
            }
            /// <summary>
            /// Produces one result. It returns Fail when the compound is not an InfPcPowrmart.
            /// Otherwise the properties are tried in declaration order, and the first failing
            /// sub-result is returned unchanged, which discards what earlier properties had
            /// contributed. Only when all four succeed is the combined result returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is InfPcPowrmart)
                {
                    IMatchResult itemResult;
                    InfPcPowrmart target = (InfPcPowrmart) compound;
                    // Seeded as a success, so Combine has a starting value to fold the first
                    // property's result into.
                    result = new MatchResult(true);
                    itemResult = CreationDatePropMatcher.MatchCompound(target.CreationDate);
                    // Early exit: the properties after this one are never evaluated, and the
                    // caller receives the sub-matcher's own failure rather than a partial
                    // combination.
                    if (!itemResult.Success)
                    {
                        return itemResult;
                    }

                    result = result.Combine(itemResult);
                    itemResult = RepositoryVersionPropMatcher.MatchCompound(target.RepositoryVersion);
                    if (!itemResult.Success)
                    {
                        return itemResult;
                    }

                    result = result.Combine(itemResult);
                    // The sequence matcher sees every repository at once. A failure here means the
                    // list as a whole did not fit the sequence pattern, not that one element
                    // failed.
                    itemResult = RepositoriesPropMatcher.Match(0, target.Repositories);
                    if (!itemResult.Success)
                    {
                        return itemResult;
                    }

                    result = result.Combine(itemResult);
                    // Optional-property rule. If the node has a ParseFailureReason and the pattern
                    // specifies one, the inner matcher decides. If neither has one, the property
                    // matches trivially. A value on only one side fails. For example, a node whose
                    // ParseFailureReason has no value, checked against a pattern that specifies
                    // one, reaches the final else, and Match returns MatchResult.Fail.
                    if (target.ParseFailureReason.HasValue && ParseFailureReasonPropMatcher.Specified)
                    {
                        itemResult = ParseFailureReasonPropMatcher.Matcher.MatchCompound(target.ParseFailureReason.Value);
                    }
                    else if ((!target.ParseFailureReason.HasValue && !ParseFailureReasonPropMatcher.Specified))
                    {
                        itemResult = new MatchResult(true);
                    }
                    else
                    {
                        itemResult = MatchResult.Fail;
                    }

                    if (!itemResult.Success)
                    {
                        return itemResult;
                    }

                    // Reached only when all four properties succeeded, so result now carries the
                    // combination of every sub-result.
                    result = result.Combine(itemResult);
                }
                else
                {
                    // Any other node type fails here, and so does a null compound, because the
                    // type test is false for null.
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Lazily yields every way the four properties can match together, starting from
            /// currBs. Each nested foreach feeds its current alternative into the next property's
            /// matcher, so the output is a product of alternatives. For example, two CreationDate
            /// results, each followed by one RepositoryVersion result and three Repositories
            /// results, give six yielded results. A compound of another type yields nothing rather
            /// than a failure value, and no work happens until the caller enumerates.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentMatch = currBs;
                if (compound is InfPcPowrmart)
                {
                    InfPcPowrmart target = (InfPcPowrmart) compound;
                    foreach (var _ in CreationDatePropMatcher.MultiMatchCompound(target.CreationDate, currentMatch, ctxt))
                    {
                        // Each level resets currentMatch from its own loop variable before passing
                        // it down. Without this, the value a deeper level left from the previous
                        // alternative would become the starting state of the next one.
                        currentMatch = _;
                        foreach (var __ in RepositoryVersionPropMatcher.MultiMatchCompound(target.RepositoryVersion, currentMatch, ctxt))
                        {
                            currentMatch = __;
                            // Sequence alternatives are enumerated for each RepositoryVersion
                            // alternative, and each one is threaded into the optional
                            // ParseFailureReason check below.
                            foreach (var ___ in RepositoriesPropMatcher.MultiMatch(0, target.Repositories, currentMatch, ctxt))
                            {
                                currentMatch = ___;
                                IEnumerable<IMatchResult> list;
                            
                                // Same optional-property rule as Match, applied per alternative.
                                // If both sides are present, the inner multi-matcher runs. If both
                                // are absent, the state passes through. A one-sided value ends the
                                // enumeration. The test does not read currentMatch, so a mismatch
                                // shows up the first time this point is reached, before anything
                                // is yielded, and the sequence is empty.
                                if (target.ParseFailureReason.HasValue && ParseFailureReasonPropMatcher.Specified)
                                {
                                    list = ParseFailureReasonPropMatcher.Matcher.MultiMatchCompound(target.ParseFailureReason.Value, currentMatch, ctxt);
                                }
                                else if (!target.ParseFailureReason.HasValue && !ParseFailureReasonPropMatcher.Specified)
                                {
                                    // Wraps the unchanged state as a one-element sequence, so the
                                    // case where both sides are absent still yields exactly one
                                    // result for this alternative.
                                    list = MatchResult.SingleElementSequence(currentMatch);
                                }
                                else
                                {
                                    yield break;
                                }

                                foreach (var ____ in list)
                                {
                                    currentMatch = ____;
                                    // Each complete combination is yielded as soon as it is found.
                                    // A caller that stops enumerating early never runs the
                                    // remaining alternatives.
                                    yield return currentMatch;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Appends the pattern text: the type name followed by _, then one parenthesized
            /// @`_.Property` : section per property, joined by &amp;, in the order Match checks
            /// them. Each section's body comes from that property's own sub-matcher, so nested
            /// matchers produce nested text, such as (InfPcPowrmart _: ((@`_.CreationDate`
            /// :…)&amp;(…)&amp;(…)&amp;(…))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcPowrmart _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CreationDate` :");
                CreationDatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RepositoryVersion` :");
                RepositoryVersionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Repositories` :");
                RepositoriesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ParseFailureReason` :");
                ParseFailureReasonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the property list opened by ": (", and the next append closes the
                // outermost parenthesis. These closings keep the text balanced around the nested
                // sub-pattern output.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an InfPcRecurring node on Days, Hours and Minutes, all three optional, so each
        /// one goes through the presence rule before its inner matcher is consulted. A pattern that
        /// specifies none of them matches exactly the nodes where all three have no value.
        /// </summary>
        public class InfPcRecurringMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Each of these three OptionMatchers pairs a Specified flag with the Matcher used when
            /// both the pattern and the node have that value.
            /// </summary>
            private OptionMatcher DaysPropMatcher;
            private OptionMatcher HoursPropMatcher;
            private OptionMatcher MinutesPropMatcher;
            /// <summary>
            /// Stores the three option matchers without checks. They must be non-null, because each
            /// method reads Specified on them directly.
            /// </summary>
            public InfPcRecurringMatcher(OptionMatcher DaysPropMatcher, OptionMatcher HoursPropMatcher, OptionMatcher MinutesPropMatcher) : base()
            {
                this.DaysPropMatcher = DaysPropMatcher;
                this.HoursPropMatcher = HoursPropMatcher;
                this.MinutesPropMatcher = MinutesPropMatcher;
            }
            /// <summary>
            /// Example: the pattern specifies Days and Hours but not Minutes. A node with Days and
            /// Hours set and Minutes unset runs two inner matchers and takes the trivial branch for
            /// Minutes, so it can succeed. A node that also has Minutes set fails at the third
            /// check, after both inner matchers have already run.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is InfPcRecurring)
                {
                    IMatchResult itemResult;
                    InfPcRecurring target = (InfPcRecurring) compound;
                    result = new MatchResult(true);
                    // Both present lets the inner matcher decide. Both absent is an automatic
                    // success. Presence on only one side is MatchResult.Fail. The same rule
                    // repeats for Hours and Minutes below.
                    if (target.Days.HasValue && DaysPropMatcher.Specified)
                    {
                        itemResult = DaysPropMatcher.Matcher.MatchCompound(target.Days.Value);
                    }
                    else if ((!target.Days.HasValue && !DaysPropMatcher.Specified))
                    {
                        itemResult = new MatchResult(true);
                    }
                    else
                    {
                        itemResult = MatchResult.Fail;
                    }

                    if (!itemResult.Success)
                    {
                        return itemResult;
                    }

                    result = result.Combine(itemResult);
                    if (target.Hours.HasValue && HoursPropMatcher.Specified)
                    {
                        itemResult = HoursPropMatcher.Matcher.MatchCompound(target.Hours.Value);
                    }
                    else if ((!target.Hours.HasValue && !HoursPropMatcher.Specified))
                    {
                        itemResult = new MatchResult(true);
                    }
                    else
                    {
                        itemResult = MatchResult.Fail;
                    }

                    if (!itemResult.Success)
                    {
                        return itemResult;
                    }

                    result = result.Combine(itemResult);
                    if (target.Minutes.HasValue && MinutesPropMatcher.Specified)
                    {
                        itemResult = MinutesPropMatcher.Matcher.MatchCompound(target.Minutes.Value);
                    }
                    else if ((!target.Minutes.HasValue && !MinutesPropMatcher.Specified))
                    {
                        itemResult = new MatchResult(true);
                    }
                    else
                    {
                        itemResult = MatchResult.Fail;
                    }

                    if (!itemResult.Success)
                    {
                        return itemResult;
                    }

                    result = result.Combine(itemResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// The Days alternatives are chosen from currBs before any loop starts, so a Days
            /// presence mismatch ends the sequence with no results and the other properties are
            /// never looked at.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentMatch = currBs;
                if (compound is InfPcRecurring)
                {
                    InfPcRecurring target = (InfPcRecurring) compound;
                    IEnumerable<IMatchResult> list;
                    if (target.Days.HasValue && DaysPropMatcher.Specified)
                    {
                        list = DaysPropMatcher.Matcher.MultiMatchCompound(target.Days.Value, currentMatch, ctxt);
                    }
                    else if ((!target.Days.HasValue && !DaysPropMatcher.Specified))
                    {
                        list = MatchResult.SingleElementSequence(currentMatch);
                    }
                    else
                    {
                        yield break;
                    }

                    foreach (var _ in list)
                    {
                        currentMatch = _;
                        IEnumerable<IMatchResult> list1;
                    
                        // Re-evaluated for each Days alternative, but the outcome of the presence
                        // test is the same every time, because it reads only the node and the
                        // pattern.
                        if (target.Hours.HasValue && HoursPropMatcher.Specified)
                        {
                            list1 = HoursPropMatcher.Matcher.MultiMatchCompound(target.Hours.Value, currentMatch, ctxt);
                        }
                        else if ((!target.Hours.HasValue && !HoursPropMatcher.Specified))
                        {
                            list1 = MatchResult.SingleElementSequence(currentMatch);
                        }
                        else
                        {
                            // Leaves the loop over Days alternatives, after which the method ends,
                            // so the effect is the same as yield break. The mismatch is hit on the
                            // first Days alternative, before any result is yielded.
                            break;
                        }

                        foreach (var __ in list1)
                        {
                            currentMatch = __;
                            IEnumerable<IMatchResult> list2;
                        
                            if (target.Minutes.HasValue && MinutesPropMatcher.Specified)
                            {
                                list2 = MinutesPropMatcher.Matcher.MultiMatchCompound(target.Minutes.Value, currentMatch, ctxt);
                            }
                            else if ((!target.Minutes.HasValue && !MinutesPropMatcher.Specified))
                            {
                                list2 = MatchResult.SingleElementSequence(currentMatch);
                            }
                            else
                            {
                                // Ends the enumeration when Minutes is present on only one side.
                                // As with Hours, this happens before anything is yielded, because
                                // the yield comes after this test.
                                yield break;
                            }

                            foreach (var ___ in list2)
                            {
                                currentMatch = ___;
                                // One result per surviving Days, Hours and Minutes combination.
                                // For example, two Days results, each with one Hours and two
                                // Minutes results, yield four results.
                                yield return currentMatch;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes three sections, for Days, Hours and Minutes, joined by &amp;. Each
            /// OptionMatcher renders its own part, including how an unspecified property appears.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcRecurring _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Days` :");
                DaysPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Hours` :");
                HoursPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Minutes` :");
                MinutesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an InfPcRepeat node on two optional properties, Type and Interval, followed by
        /// the Filters list, which goes to its sequence matcher with no presence check.
        /// </summary>
        public class InfPcRepeatMatcher : BaseTypeMatcher
        {
            private OptionMatcher TypePropMatcher;
            private OptionMatcher IntervalPropMatcher;
            /// <summary>
            /// Receives the whole Filters list with 0 as the first argument, in the same way the
            /// other sequence matchers in this processor are called.
            /// </summary>
            private ISeqMatcher<InfPcFilter> FiltersPropMatcher;
            /// <summary>
            /// Stores the sub-matchers without checks. All three must be non-null, because each
            /// method dereferences them directly.
            /// </summary>
            public InfPcRepeatMatcher(OptionMatcher TypePropMatcher, OptionMatcher IntervalPropMatcher, ISeqMatcher<InfPcFilter> FiltersPropMatcher) : base()
            {
                this.TypePropMatcher = TypePropMatcher;
                this.IntervalPropMatcher = IntervalPropMatcher;
                this.FiltersPropMatcher = FiltersPropMatcher;
            }
            /// <summary>
            /// Checks Type, then Interval, under the optional-property rule, then Filters. The
            /// first failure is returned as it is, and a non-InfPcRepeat compound gets
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is InfPcRepeat)
                {
                    IMatchResult itemResult;
                    InfPcRepeat target = (InfPcRepeat) compound;
                    result = new MatchResult(true);
                    if (target.Type.HasValue && TypePropMatcher.Specified)
                    {
                        itemResult = TypePropMatcher.Matcher.MatchCompound(target.Type.Value);
                    }
                    else if ((!target.Type.HasValue && !TypePropMatcher.Specified))
                    {
                        itemResult = new MatchResult(true);
                    }
                    else
                    {
                        itemResult = MatchResult.Fail;
                    }

                    if (!itemResult.Success)
                    {
                        return itemResult;
                    }

                    result = result.Combine(itemResult);
                    if (target.Interval.HasValue && IntervalPropMatcher.Specified)
                    {
                        itemResult = IntervalPropMatcher.Matcher.MatchCompound(target.Interval.Value);
                    }
                    else if ((!target.Interval.HasValue && !IntervalPropMatcher.Specified))
                    {
                        itemResult = new MatchResult(true);
                    }
                    else
                    {
                        itemResult = MatchResult.Fail;
                    }

                    if (!itemResult.Success)
                    {
                        return itemResult;
                    }

                    result = result.Combine(itemResult);
                    // Reached only after both optional properties passed or were trivially
                    // matched. The sequence result is the last part folded into result.
                    itemResult = FiltersPropMatcher.Match(0, target.Filters);
                    if (!itemResult.Success)
                    {
                        return itemResult;
                    }

                    result = result.Combine(itemResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Type and Interval each contribute either their inner matcher's alternatives or the
            /// single pass-through state, and Filters alternatives are then enumerated for each.
            /// For example, with both optional properties absent on both sides and the Filters
            /// matcher producing two results, exactly two results are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentMatch = currBs;
                if (compound is InfPcRepeat)
                {
                    InfPcRepeat target = (InfPcRepeat) compound;
                    IEnumerable<IMatchResult> list;
                    if (target.Type.HasValue && TypePropMatcher.Specified)
                    {
                        list = TypePropMatcher.Matcher.MultiMatchCompound(target.Type.Value, currentMatch, ctxt);
                    }
                    else if ((!target.Type.HasValue && !TypePropMatcher.Specified))
                    {
                        list = MatchResult.SingleElementSequence(currentMatch);
                    }
                    else
                    {
                        yield break;
                    }

                    foreach (var _ in list)
                    {
                        currentMatch = _;
                        IEnumerable<IMatchResult> list1;
                    
                        if (target.Interval.HasValue && IntervalPropMatcher.Specified)
                        {
                            list1 = IntervalPropMatcher.Matcher.MultiMatchCompound(target.Interval.Value, currentMatch, ctxt);
                        }
                        else if ((!target.Interval.HasValue && !IntervalPropMatcher.Specified))
                        {
                            list1 = MatchResult.SingleElementSequence(currentMatch);
                        }
                        else
                        {
                            // Leaves the loop over Type alternatives, which ends the method. Like
                            // the other mismatches, this happens on the first Type alternative,
                            // before any yield.
                            break;
                        }

                        foreach (var __ in list1)
                        {
                            currentMatch = __;
                            // The Filters sequence matcher starts from the state built up by Type
                            // and Interval, so its results carry their contributions forward.
                            foreach (var ___ in FiltersPropMatcher.MultiMatch(0, target.Filters, currentMatch, ctxt))
                            {
                                currentMatch = ___;
                                yield return currentMatch;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the Type, Interval and Filters sections in the same order Match evaluates
            /// them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcRepeat _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Type` :");
                TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Interval` :");
                IntervalPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Filters` :");
                FiltersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an InfPcRepository node in this order: Name with no presence check, then four
        /// optional properties (DatabaseType, CodePage, Version and ParentRepository), then the
        /// Folders sequence.
        /// </summary>
        public class InfPcRepositoryMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Only Name and the Folders sequence matcher are plain. The four OptionMatcher fields
            /// follow the optional-property rule.
            /// </summary>
            private IMatcher NamePropMatcher;
            private OptionMatcher DatabaseTypePropMatcher;
            private OptionMatcher CodePagePropMatcher;
            private OptionMatcher VersionPropMatcher;
            private OptionMatcher ParentRepositoryPropMatcher;
            private ISeqMatcher<InfPcFolder> FoldersPropMatcher;
            /// <summary>
            /// Stores all six sub-matchers without checks. Each must be non-null, because every
            /// method dereferences them.
            /// </summary>
            public InfPcRepositoryMatcher(IMatcher NamePropMatcher, OptionMatcher DatabaseTypePropMatcher, OptionMatcher CodePagePropMatcher, OptionMatcher VersionPropMatcher, OptionMatcher ParentRepositoryPropMatcher, ISeqMatcher<InfPcFolder> FoldersPropMatcher) : base()
            {
                this.NamePropMatcher = NamePropMatcher;
                this.DatabaseTypePropMatcher = DatabaseTypePropMatcher;
                this.CodePagePropMatcher = CodePagePropMatcher;
                this.VersionPropMatcher = VersionPropMatcher;
                this.ParentRepositoryPropMatcher = ParentRepositoryPropMatcher;
                this.FoldersPropMatcher = FoldersPropMatcher;
            }
            /// <summary>
            /// Six checks, each of which can return early. Because of the order, a ParentRepository
            /// mismatch is detected only after the Name, DatabaseType, CodePage and Version
            /// matchers have run.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is InfPcRepository)
                {
                    IMatchResult itemResult;
                    InfPcRepository target = (InfPcRepository) compound;
                    result = new MatchResult(true);
                    itemResult = NamePropMatcher.MatchCompound(target.Name);
                    if (!itemResult.Success)
                    {
                        return itemResult;
                    }

                    result = result.Combine(itemResult);
                    // Optional-property rule again. A value present on just one side fails, even
                    // when the corresponding inner matcher would accept anything.
                    if (target.DatabaseType.HasValue && DatabaseTypePropMatcher.Specified)
                    {
                        itemResult = DatabaseTypePropMatcher.Matcher.MatchCompound(target.DatabaseType.Value);
                    }
                    else if ((!target.DatabaseType.HasValue && !DatabaseTypePropMatcher.Specified))
                    {
                        itemResult = new MatchResult(true);
                    }
                    else
                    {
                        itemResult = MatchResult.Fail;
                    }

                    if (!itemResult.Success)
                    {
                        return itemResult;
                    }

                    result = result.Combine(itemResult);
                    if (target.CodePage.HasValue && CodePagePropMatcher.Specified)
                    {
                        itemResult = CodePagePropMatcher.Matcher.MatchCompound(target.CodePage.Value);
                    }
                    else if ((!target.CodePage.HasValue && !CodePagePropMatcher.Specified))
                    {
                        itemResult = new MatchResult(true);
                    }
                    else
                    {
                        itemResult = MatchResult.Fail;
                    }

                    if (!itemResult.Success)
                    {
                        return itemResult;
                    }

                    result = result.Combine(itemResult);
                    if (target.Version.HasValue && VersionPropMatcher.Specified)
                    {
                        itemResult = VersionPropMatcher.Matcher.MatchCompound(target.Version.Value);
                    }
                    else if ((!target.Version.HasValue && !VersionPropMatcher.Specified))
                    {
                        itemResult = new MatchResult(true);
                    }
                    else
                    {
                        itemResult = MatchResult.Fail;
                    }

                    if (!itemResult.Success)
                    {
                        return itemResult;
                    }

                    result = result.Combine(itemResult);
                    if (target.ParentRepository.HasValue && ParentRepositoryPropMatcher.Specified)
                    {
                        itemResult = ParentRepositoryPropMatcher.Matcher.MatchCompound(target.ParentRepository.Value);
                    }
                    else if ((!target.ParentRepository.HasValue && !ParentRepositoryPropMatcher.Specified))
                    {
                        itemResult = new MatchResult(true);
                    }
                    else
                    {
                        itemResult = MatchResult.Fail;
                    }

                    if (!itemResult.Success)
                    {
                        return itemResult;
                    }

                    result = result.Combine(itemResult);
                    // Folders is checked last, and only after every scalar property has passed.
                    itemResult = FoldersPropMatcher.Match(0, target.Folders);
                    if (!itemResult.Success)
                    {
                        return itemResult;
                    }

                    result = result.Combine(itemResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Nests six levels: Name alternatives, then the results of each option property, then
            /// Folders. The state found at each level is the input to the next. A compound of
            /// another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentMatch = currBs;
                if (compound is InfPcRepository)
                {
                    InfPcRepository target = (InfPcRepository) compound;
                    foreach (var _ in NamePropMatcher.MultiMatchCompound(target.Name, currentMatch, ctxt))
                    {
                        currentMatch = _;
                        IEnumerable<IMatchResult> list;
                    
                        if (target.DatabaseType.HasValue && DatabaseTypePropMatcher.Specified)
                        {
                            list = DatabaseTypePropMatcher.Matcher.MultiMatchCompound(target.DatabaseType.Value, currentMatch, ctxt);
                        }
                        else if ((!target.DatabaseType.HasValue && !DatabaseTypePropMatcher.Specified))
                        {
                            list = MatchResult.SingleElementSequence(currentMatch);
                        }
                        else
                        {
                            // Leaves the loop over Name alternatives, which ends the method with
                            // no further results. This happens on the first Name alternative,
                            // because the DatabaseType test ignores currentMatch.
                            break;
                        }

                        foreach (var __ in list)
                        {
                            currentMatch = __;
                            IEnumerable<IMatchResult> list1;
                        
                            if (target.CodePage.HasValue && CodePagePropMatcher.Specified)
                            {
                                list1 = CodePagePropMatcher.Matcher.MultiMatchCompound(target.CodePage.Value, currentMatch, ctxt);
                            }
                            else if ((!target.CodePage.HasValue && !CodePagePropMatcher.Specified))
                            {
                                list1 = MatchResult.SingleElementSequence(currentMatch);
                            }
                            else
                            {
                                // A CodePage presence mismatch ends the whole enumeration. Nothing
                                // has been yielded yet at this point, because yields happen only
                                // in the innermost loop.
                                yield break;
                            }

                            foreach (var ___ in list1)
                            {
                                currentMatch = ___;
                                IEnumerable<IMatchResult> list2, list3, list4;
                            
                                // Version follows the same rule, and a one-sided Version ends the
                                // enumeration.
                                if (target.Version.HasValue && VersionPropMatcher.Specified)
                                {
                                    list2 = VersionPropMatcher.Matcher.MultiMatchCompound(target.Version.Value, currentMatch, ctxt);
                                }
                                else if ((!target.Version.HasValue && !VersionPropMatcher.Specified))
                                {
                                    list2 = MatchResult.SingleElementSequence(currentMatch);
                                }
                                else
                                {
                                    yield break;
                                }

                                foreach (var ____ in list2)
                                {
                                    currentMatch = ____;
                                    // ParentRepository is the last optional property. Its
                                    // alternatives become the starting states for the Folders
                                    // sequence.
                                    if (target.ParentRepository.HasValue && ParentRepositoryPropMatcher.Specified)
                                    {
                                        list3 = ParentRepositoryPropMatcher.Matcher.MultiMatchCompound(target.ParentRepository.Value, currentMatch, ctxt);
                                    }
                                    else if ((!target.ParentRepository.HasValue && !ParentRepositoryPropMatcher.Specified))
                                    {
                                        list3 = MatchResult.SingleElementSequence(currentMatch);
                                    }
                                    else
                                    {
                                        yield break;
                                    }

                                    foreach (var _____ in list3)
                                    {
                                        currentMatch = _____;
                                        foreach (var ______ in FoldersPropMatcher.MultiMatch(0, target.Folders, currentMatch, ctxt))
                                        {
                                            currentMatch = ______;
                                            // Yields one result per full chain of alternatives. If
                                            // Name has one result, and each option passes through
                                            // once, and Folders has three, then three results are
                                            // yielded.
                                            yield return currentMatch;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the six sections in the order Match evaluates them, joined by &amp;, with
            /// each body produced by the corresponding sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcRepository _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DatabaseType` :");
                DatabaseTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CodePage` :");
                CodePagePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Version` :");
                VersionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ParentRepository` :");
                ParentRepositoryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Folders` :");
                FoldersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an InfPcResourceReference node on Type and Name. Both are plain sub-matchers, so
        /// there is no optional-property handling in this class.
        /// </summary>
        public class InfPcResourceReferenceMatcher : BaseTypeMatcher
        {
            private IMatcher TypePropMatcher;
            private IMatcher NamePropMatcher;
            /// <summary>
            /// Stores both sub-matchers without checks. They must be non-null, because each method
            /// dereferences them directly.
            /// </summary>
            public InfPcResourceReferenceMatcher(IMatcher TypePropMatcher, IMatcher NamePropMatcher) : base()
            {
                this.TypePropMatcher = TypePropMatcher;
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Checks Type before Name. A failed Type is returned at once, and the Name matcher is
            /// not called. A non-InfPcResourceReference compound gets MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is InfPcResourceReference)
                {
                    IMatchResult itemResult;
                    InfPcResourceReference target = (InfPcResourceReference) compound;
                    result = new MatchResult(true);
                    itemResult = TypePropMatcher.MatchCompound(target.Type);
                    if (!itemResult.Success)
                    {
                        return itemResult;
                    }

                    result = result.Combine(itemResult);
                    itemResult = NamePropMatcher.MatchCompound(target.Name);
                    if (!itemResult.Success)
                    {
                        return itemResult;
                    }

                    result = result.Combine(itemResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields one result for each pair of a Type alternative and a Name alternative that
            /// follows from it. For example, one Type result followed by two Name results gives two
            /// yields. If Type has no alternatives, nothing is yielded and Name is never consulted.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentMatch = currBs;
                if (compound is InfPcResourceReference)
                {
                    InfPcResourceReference target = (InfPcResourceReference) compound;
                    foreach (var _ in TypePropMatcher.MultiMatchCompound(target.Type, currentMatch, ctxt))
                    {
                        currentMatch = _;
                        foreach (var __ in NamePropMatcher.MultiMatchCompound(target.Name, currentMatch, ctxt))
                        {
                            currentMatch = __;
                            yield return currentMatch;
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-patterns rendering as T and N, the output is (InfPcResourceReference _:
            /// ((@`_.Type` :T)&amp;(@`_.Name` :N))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcResourceReference _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Type` :");
                TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
