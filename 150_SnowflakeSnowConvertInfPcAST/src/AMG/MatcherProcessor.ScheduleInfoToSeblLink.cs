/*
 * Tree matchers for InfPc AST nodes: schedule info, schedule options, scheduler and join, plus the
 * field layout of a link matcher. Each one first checks a node's type and then checks its
 * properties in a fixed order. Each matcher holds one sub-matcher per property. A plain IMatcher
 * is applied to a property every time. An OptionMatcher guards a nullable property: a present
 * value needs a Specified matcher, and an absent value needs an unspecified one. Match returns one
 * combined result and stops at the first failing property. MultiMatchCompound passes a running
 * result through nested loops and yields every combination the sub-matchers accept, while
 * GenerateMatchinePattern writes the same property order as text into a caller-supplied
 * StringBuilder.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
using System.Text;
namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    using AST = Zenletia.Common.AST;

    /// <summary>
    /// Tools to test the tree matchers
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region Auxiliar Matchers Classes

        /// <summary>
        /// Matcher para Schedule Information
        /// </summary>
        public class InfPcScheduleInfoMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the nullable ScheduleType property. Its Specified flag must agree
            /// with whether the node holds a value; otherwise Match fails and MultiMatchCompound
            /// yields nothing.
            /// </summary>
            private OptionMatcher ScheduleTypePropMatcher;

            /// <summary>
            /// Optional sub-matcher for StartOptions, checked second and held to the same
            /// Specified-versus-HasValue rule as ScheduleType.
            /// </summary>
            private OptionMatcher StartOptionsPropMatcher;

            /// <summary>
            /// Optional sub-matcher for ScheduleOptions, checked third under the same presence
            /// rule.
            /// </summary>
            private OptionMatcher ScheduleOptionsPropMatcher;

            /// <summary>
            /// Optional sub-matcher for EndOptions, checked last. A failure here discards
            /// everything the first three properties matched.
            /// </summary>
            private OptionMatcher EndOptionsPropMatcher;

            /// <summary>
            /// Stores the four option matchers exactly as given, with no null check, so a null
            /// argument only surfaces when a matching method first reads its Specified flag or
            /// writes its pattern. The parameter order is the order in which all three matching
            /// methods visit the properties.
            /// </summary>
            public InfPcScheduleInfoMatcher(OptionMatcher ScheduleTypePropMatcher, OptionMatcher StartOptionsPropMatcher, OptionMatcher ScheduleOptionsPropMatcher, OptionMatcher EndOptionsPropMatcher) : base()
            {
                this.ScheduleTypePropMatcher = ScheduleTypePropMatcher;
                this.StartOptionsPropMatcher = StartOptionsPropMatcher;
                this.ScheduleOptionsPropMatcher = ScheduleOptionsPropMatcher;
                this.EndOptionsPropMatcher = EndOptionsPropMatcher;
            }

            /// <summary>
            /// Matches a single node and returns one result. The result starts as a success, and
            /// each property's result is folded into it with Combine. The method returns early with
            /// the failing property's own result instead of the combined result built so far. A
            /// node of any other type gets the failing result.
            /// </summary>
            public override IMatchResult Match(AST.ICompound compound)
            {
                IMatchResult result;
                // The type test comes first so the cast on the next line cannot throw. Subclasses
                // of InfPcScheduleInfo also pass this test.
                if (compound is InfPcScheduleInfo)
                {
                    InfPcScheduleInfo nInfPcScheduleInfo = (InfPcScheduleInfo)compound;
                    // Seeding with a successful result gives Combine a neutral start, so a node
                    // whose four properties all match trivially still succeeds.
                    result = new MatchResult(true);
                    IMatchResult bs;
                    // Three-way presence rule. If the value is present and the matcher is
                    // specified, the sub-matcher decides. If both are absent, the property matches
                    // trivially. If only one side is present, the match fails. For example, a node
                    // with no ScheduleType against a specified matcher falls to the last branch
                    // and fails.
                    if (nInfPcScheduleInfo.ScheduleType.HasValue && this.ScheduleTypePropMatcher.Specified)
                    {
                        // The unwrapped value, not the nullable wrapper, is handed to the
                        // sub-matcher.
                        bs = this.ScheduleTypePropMatcher.Matcher.MatchCompound(nInfPcScheduleInfo.ScheduleType.Value);
                    }
                    else if (!nInfPcScheduleInfo.ScheduleType.HasValue && !this.ScheduleTypePropMatcher.Specified)
                    {
                        bs = new MatchResult(true);
                    }
                    else
                    {
                        bs = MatchResult.Fail;
                    }

                    // Returning here skips the remaining three properties, so their sub-matchers
                    // are never run once an earlier property fails.
                    if (!bs.Success)
                    {
                        return bs;
                    }

                    // Only successful property results reach Combine, so the accumulated result
                    // holds nothing from a failed branch.
                    result = result.Combine(bs);
                    // Same presence rule as ScheduleType, applied to StartOptions.
                    if (nInfPcScheduleInfo.StartOptions.HasValue && this.StartOptionsPropMatcher.Specified)
                    {
                        bs = this.StartOptionsPropMatcher.Matcher.MatchCompound(nInfPcScheduleInfo.StartOptions.Value);
                    }
                    else if (!nInfPcScheduleInfo.StartOptions.HasValue && !this.StartOptionsPropMatcher.Specified)
                    {
                        bs = new MatchResult(true);
                    }
                    else
                    {
                        bs = MatchResult.Fail;
                    }

                    // A failing StartOptions result is returned by itself. The already-successful
                    // ScheduleType result is dropped.
                    if (!bs.Success)
                    {
                        return bs;
                    }

                    result = result.Combine(bs);
                    // Same presence rule, applied to ScheduleOptions.
                    if (nInfPcScheduleInfo.ScheduleOptions.HasValue && this.ScheduleOptionsPropMatcher.Specified)
                    {
                        bs = this.ScheduleOptionsPropMatcher.Matcher.MatchCompound(nInfPcScheduleInfo.ScheduleOptions.Value);
                    }
                    else if (!nInfPcScheduleInfo.ScheduleOptions.HasValue && !this.ScheduleOptionsPropMatcher.Specified)
                    {
                        bs = new MatchResult(true);
                    }
                    else
                    {
                        bs = MatchResult.Fail;
                    }

                    if (!bs.Success)
                    {
                        return bs;
                    }

                    result = result.Combine(bs);
                    // Same presence rule, applied to EndOptions, the last property checked.
                    if (nInfPcScheduleInfo.EndOptions.HasValue && this.EndOptionsPropMatcher.Specified)
                    {
                        bs = this.EndOptionsPropMatcher.Matcher.MatchCompound(nInfPcScheduleInfo.EndOptions.Value);
                    }
                    else if (!nInfPcScheduleInfo.EndOptions.HasValue && !this.EndOptionsPropMatcher.Specified)
                    {
                        bs = new MatchResult(true);
                    }
                    else
                    {
                        bs = MatchResult.Fail;
                    }

                    if (!bs.Success)
                    {
                        return bs;
                    }

                    // The result combines the seed and all four property results, in property
                    // order.
                    result = result.Combine(bs);
                }
                else
                {
                    // A node of any other type fails outright, and no sub-matcher is consulted.
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Enumerates every way the node can match, starting from the result passed in by the
            /// caller. The loops are nested one per property in the same order as Match. Each
            /// alternative from one property seeds the next property's matcher, so the output is
            /// every accepted combination. Because this is an iterator, no sub-matcher runs until
            /// the caller starts enumerating. A node of any other type yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // bs carries the running result down through the loops. It is overwritten at each
                // level with the alternative currently being extended.
                IMatchResult bs = currBs;
                if (compound is InfPcScheduleInfo)
                {

                    IEnumerable<IMatchResult> items;
                    InfPcScheduleInfo nInfPcScheduleInfo = (InfPcScheduleInfo)compound;
                    if (nInfPcScheduleInfo.ScheduleType.HasValue && this.ScheduleTypePropMatcher.Specified)
                    {
                        // The caller's context is passed unchanged to every sub-matcher, and the
                        // sub-matcher receives the running result so it can extend it.
                        items = this.ScheduleTypePropMatcher.Matcher.MultiMatchCompound(nInfPcScheduleInfo.ScheduleType.Value, bs, ctxt);
                    }
                    else if (!nInfPcScheduleInfo.ScheduleType.HasValue && !this.ScheduleTypePropMatcher.Specified)
                    {
                        // When both value and matcher are absent, the current result passes
                        // through unchanged as a one-element sequence, so the next loop runs
                        // exactly once.
                        items = MatchResult.SingleElementSequence(bs);
                    }
                    else
                    {
                        // A presence mismatch ends the enumeration with no results.
                        yield break;
                    }

                    // Each ScheduleType alternative is extended independently. For example, 2
                    // alternatives here, 3 for StartOptions and 1 for each remaining property
                    // produce 6 yielded results.
                    foreach (IMatchResult res in items)
                    {
                        IEnumerable<IMatchResult> items1;
                        bs = res;
                        // The presence test does not depend on bs, so it gives the same answer for
                        // every outer alternative.
                        if (nInfPcScheduleInfo.StartOptions.HasValue && this.StartOptionsPropMatcher.Specified)
                        {
                            items1 = this.StartOptionsPropMatcher.Matcher.MultiMatchCompound(nInfPcScheduleInfo.StartOptions.Value, bs, ctxt);
                        }
                        else if (!nInfPcScheduleInfo.StartOptions.HasValue && !this.StartOptionsPropMatcher.Specified)
                        {
                            items1 = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // This break leaves the outer loop, and nothing follows that loop, so
                            // the enumeration ends here. Since the mismatch does not depend on the
                            // alternative, later outer alternatives would fail the same way.
                            break;
                        }

                        foreach (IMatchResult res1 in items1)
                        {
                            IEnumerable<IMatchResult> items2;
                            bs = res1;
                            // ScheduleOptions is re-tested for every StartOptions alternative,
                            // against the result that alternative produced.
                            if (nInfPcScheduleInfo.ScheduleOptions.HasValue && this.ScheduleOptionsPropMatcher.Specified)
                            {
                                items2 = this.ScheduleOptionsPropMatcher.Matcher.MultiMatchCompound(nInfPcScheduleInfo.ScheduleOptions.Value, bs, ctxt);
                            }
                            else if (!nInfPcScheduleInfo.ScheduleOptions.HasValue && !this.ScheduleOptionsPropMatcher.Specified)
                            {
                                items2 = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // Stopping the whole enumeration loses nothing, because the same
                                // node and matcher would mismatch for every remaining alternative.
                                yield break;
                            }

                            foreach (IMatchResult res2 in items2)
                            {
                                IEnumerable<IMatchResult> items3;
                                bs = res2;
                                // The innermost presence test, for EndOptions, is repeated once
                                // per combination of the first three properties.
                                if (nInfPcScheduleInfo.EndOptions.HasValue && this.EndOptionsPropMatcher.Specified)
                                {
                                    items3 = this.EndOptionsPropMatcher.Matcher.MultiMatchCompound(nInfPcScheduleInfo.EndOptions.Value, bs, ctxt);
                                }
                                else if (!nInfPcScheduleInfo.EndOptions.HasValue && !this.EndOptionsPropMatcher.Specified)
                                {
                                    items3 = MatchResult.SingleElementSequence(bs);
                                }
                                else
                                {
                                    // Same reasoning as the ScheduleOptions case: the mismatch is
                                    // independent of the running result.
                                    yield break;
                                }

                                foreach (IMatchResult res3 in items3)
                                {
                                    bs = res3;
                                    // Each fully extended result is yielded lazily. The caller can
                                    // stop enumerating early without the remaining combinations
                                    // being computed.
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes a textual pattern that mirrors the matcher's structure. Each sub-matcher
            /// writes its own pattern inline after its property tag. If each sub-matcher wrote X,
            /// the output would be "(InfPcScheduleInfo _: ((@`_.ScheduleType`
            /// :X)&amp;(@`_.StartOptions` :X)&amp;(@`_.ScheduleOptions` :X)&amp;(@`_.EndOptions`
            /// :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                // The underscore names the node itself, so the property tags below can refer to it
                // as "_.Property".
                builder.Append("InfPcScheduleInfo _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ScheduleType` :");
                // The option matcher's pattern is written whatever its Specified flag is; this
                // method never consults that flag.
                this.ScheduleTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins the per-property groups, which are written in the same order Match
                // checks them.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.StartOptions` :");
                this.StartOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ScheduleOptions` :");
                this.ScheduleOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.EndOptions` :");
                this.EndOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closing parentheses close the group opened by ": (" and the outer
                // group opened first.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher para Schedule Options
        /// </summary>
        public class InfPcScheduleOptionsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Unlike the schedule-info matcher, ScheduleType here is a plain IMatcher. The
            /// property is handed to it on every match, with no presence test.
            /// </summary>
            private IMatcher ScheduleTypePropMatcher;

            /// <summary>
            /// Optional sub-matcher for Recurring, checked after ScheduleType with the
            /// Specified-versus-HasValue rule.
            /// </summary>
            private OptionMatcher RecurringPropMatcher;

            /// <summary>
            /// Optional sub-matcher for Custom, the last property checked.
            /// </summary>
            private OptionMatcher CustomPropMatcher;

            /// <summary>
            /// Keeps the three matchers without null checks, in the order every method of this
            /// class uses them.
            /// </summary>
            public InfPcScheduleOptionsMatcher(IMatcher ScheduleTypePropMatcher, OptionMatcher RecurringPropMatcher, OptionMatcher CustomPropMatcher) : base()
            {
                this.ScheduleTypePropMatcher = ScheduleTypePropMatcher;
                this.RecurringPropMatcher = RecurringPropMatcher;
                this.CustomPropMatcher = CustomPropMatcher;
            }

            /// <summary>
            /// Same single-result scheme as the schedule-info matcher: a type test, then properties
            /// in order, with an early return of the first failing property's result.
            /// </summary>
            public override IMatchResult Match(AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is InfPcScheduleOptions)
                {
                    InfPcScheduleOptions nInfPcScheduleOptions = (InfPcScheduleOptions)compound;
                    result = new MatchResult(true);
                    // ScheduleType is passed directly to MatchCompound. Whatever that value holds,
                    // the sub-matcher alone decides.
                    IMatchResult bs = this.ScheduleTypePropMatcher.MatchCompound(nInfPcScheduleOptions.ScheduleType);
                    if (!bs.Success)
                    {
                        return bs;
                    }

                    result = result.Combine(bs);
                    // If Recurring is present and its matcher is specified, the sub-matcher
                    // decides. If both are absent, it passes. A one-sided mismatch fails.
                    if (nInfPcScheduleOptions.Recurring.HasValue && this.RecurringPropMatcher.Specified)
                    {
                        bs = this.RecurringPropMatcher.Matcher.MatchCompound(nInfPcScheduleOptions.Recurring.Value);
                    }
                    else if (!nInfPcScheduleOptions.Recurring.HasValue && !this.RecurringPropMatcher.Specified)
                    {
                        bs = new MatchResult(true);
                    }
                    else
                    {
                        bs = MatchResult.Fail;
                    }

                    if (!bs.Success)
                    {
                        return bs;
                    }

                    result = result.Combine(bs);
                    // The same rule for Custom. For example, a node with a Custom value against an
                    // unspecified matcher fails here even if the earlier properties matched.
                    if (nInfPcScheduleOptions.Custom.HasValue && this.CustomPropMatcher.Specified)
                    {
                        bs = this.CustomPropMatcher.Matcher.MatchCompound(nInfPcScheduleOptions.Custom.Value);
                    }
                    else if (!nInfPcScheduleOptions.Custom.HasValue && !this.CustomPropMatcher.Specified)
                    {
                        bs = new MatchResult(true);
                    }
                    else
                    {
                        bs = MatchResult.Fail;
                    }

                    if (!bs.Success)
                    {
                        return bs;
                    }

                    // This is reached only when all three properties succeeded, so the returned
                    // result combines every one of them.
                    result = result.Combine(bs);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Enumerates all combinations accepted for ScheduleType, Recurring and Custom, in that
            /// nesting order, seeded with the caller's result. A node of a different type yields
            /// nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is InfPcScheduleOptions)
                {
                    InfPcScheduleOptions nInfPcScheduleOptions = (InfPcScheduleOptions)compound;
                    // The outer loop is driven directly by the required ScheduleType matcher. If
                    // that matcher yields nothing, the method yields nothing.
                    foreach (IMatchResult res in this.ScheduleTypePropMatcher.MultiMatchCompound(nInfPcScheduleOptions.ScheduleType, bs, ctxt))
                    {
                        IEnumerable<IMatchResult> items;
                        bs = res;
                        if (nInfPcScheduleOptions.Recurring.HasValue && this.RecurringPropMatcher.Specified)
                        {
                            items = this.RecurringPropMatcher.Matcher.MultiMatchCompound(nInfPcScheduleOptions.Recurring.Value, bs, ctxt);
                        }
                        else if (!nInfPcScheduleOptions.Recurring.HasValue && !this.RecurringPropMatcher.Specified)
                        {
                            // When both Recurring and its matcher are absent, the current
                            // alternative is forwarded as a single-element sequence.
                            items = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // Leaving this outermost loop ends the method, because nothing follows
                            // it. The presence mismatch would recur for every ScheduleType
                            // alternative anyway.
                            break;
                        }

                        foreach (IMatchResult res1 in items)
                        {
                            IEnumerable<IMatchResult> items1;
                            bs = res1;
                            // Custom's presence test is independent of the running result, so its
                            // outcome is the same for every outer alternative.
                            if (nInfPcScheduleOptions.Custom.HasValue && this.CustomPropMatcher.Specified)
                            {
                                items1 = this.CustomPropMatcher.Matcher.MultiMatchCompound(nInfPcScheduleOptions.Custom.Value, bs, ctxt);
                            }
                            else if (!nInfPcScheduleOptions.Custom.HasValue && !this.CustomPropMatcher.Specified)
                            {
                                items1 = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // Ending the whole enumeration is equivalent to skipping every
                                // remaining combination, since each one would hit this same
                                // mismatch.
                                yield break;
                            }

                            foreach (IMatchResult res2 in items1)
                            {
                                bs = res2;
                                // One result is yielded per accepted (ScheduleType, Recurring,
                                // Custom) combination.
                                yield return bs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(InfPcScheduleOptions _: (...))" with three "&amp;"-joined groups tagged
            /// ScheduleType, Recurring and Custom, each followed by its sub-matcher's own pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcScheduleOptions _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ScheduleType` :");
                this.ScheduleTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Recurring` :");
                this.RecurringPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Custom` :");
                this.CustomPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher para Scheduler
        /// </summary>
        public class InfPcSchedulerMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required matcher applied to the scheduler's Name on every match.
            /// </summary>
            private IMatcher NamePropMatcher;

            /// <summary>
            /// Optional matcher for Description, subject to the Specified-versus-HasValue rule.
            /// </summary>
            private OptionMatcher DescriptionPropMatcher;

            /// <summary>
            /// Required matcher for Reusable, applied without a presence test.
            /// </summary>
            private IMatcher ReusablePropMatcher;

            /// <summary>
            /// Optional matcher for VersionNumber, subject to the same presence rule as
            /// Description.
            /// </summary>
            private OptionMatcher VersionNumberPropMatcher;

            /// <summary>
            /// Required matcher for ScheduleInfo. It is consulted last, so it runs only after the
            /// first four properties have succeeded.
            /// </summary>
            private IMatcher ScheduleInfoPropMatcher;

            /// <summary>
            /// Parameters arrive in property order and are stored without validation.
            /// </summary>
            public InfPcSchedulerMatcher(IMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher, IMatcher ReusablePropMatcher, OptionMatcher VersionNumberPropMatcher, IMatcher ScheduleInfoPropMatcher) : base()
            {
                this.NamePropMatcher = NamePropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.ReusablePropMatcher = ReusablePropMatcher;
                this.VersionNumberPropMatcher = VersionNumberPropMatcher;
                this.ScheduleInfoPropMatcher = ScheduleInfoPropMatcher;
            }

            /// <summary>
            /// Checks five properties in order: Name, Description, Reusable, VersionNumber,
            /// ScheduleInfo. Required ones go straight to their matcher, and optional ones pass
            /// through the presence rule. The first failure is returned as is.
            /// </summary>
            public override IMatchResult Match(AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is InfPcScheduler)
                {
                    InfPcScheduler nInfPcScheduler = (InfPcScheduler)compound;
                    result = new MatchResult(true);
                    // Name is checked first and unconditionally, so a failing name short-circuits
                    // before any optional property is looked at.
                    IMatchResult bs = this.NamePropMatcher.MatchCompound(nInfPcScheduler.Name);
                    if (!bs.Success)
                    {
                        return bs;
                    }

                    result = result.Combine(bs);
                    // Description is present and specified, absent on both sides, or mismatched
                    // and failing.
                    if (nInfPcScheduler.Description.HasValue && this.DescriptionPropMatcher.Specified)
                    {
                        bs = this.DescriptionPropMatcher.Matcher.MatchCompound(nInfPcScheduler.Description.Value);
                    }
                    else if (!nInfPcScheduler.Description.HasValue && !this.DescriptionPropMatcher.Specified)
                    {
                        bs = new MatchResult(true);
                    }
                    else
                    {
                        bs = MatchResult.Fail;
                    }

                    if (!bs.Success)
                    {
                        return bs;
                    }

                    result = result.Combine(bs);
                    // Reusable is required, so its matcher sees the value regardless of what it
                    // holds.
                    bs = this.ReusablePropMatcher.MatchCompound(nInfPcScheduler.Reusable);
                    if (!bs.Success)
                    {
                        return bs;
                    }

                    result = result.Combine(bs);
                    // The VersionNumber presence rule. For example, a node with no VersionNumber
                    // against an unspecified matcher falls to the second branch and passes.
                    if (nInfPcScheduler.VersionNumber.HasValue && this.VersionNumberPropMatcher.Specified)
                    {
                        bs = this.VersionNumberPropMatcher.Matcher.MatchCompound(nInfPcScheduler.VersionNumber.Value);
                    }
                    else if (!nInfPcScheduler.VersionNumber.HasValue && !this.VersionNumberPropMatcher.Specified)
                    {
                        bs = new MatchResult(true);
                    }
                    else
                    {
                        bs = MatchResult.Fail;
                    }

                    if (!bs.Success)
                    {
                        return bs;
                    }

                    result = result.Combine(bs);
                    // ScheduleInfo is required and handed over directly. Its matcher's result is
                    // the last one combined.
                    bs = this.ScheduleInfoPropMatcher.MatchCompound(nInfPcScheduler.ScheduleInfo);
                    if (!bs.Success)
                    {
                        return bs;
                    }

                    result = result.Combine(bs);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Five nested levels, one per property, each seeded by the alternative from the level
            /// above. The yielded results are the accepted combinations across all five properties.
            /// A node of any other type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is InfPcScheduler)
                {
                    InfPcScheduler nInfPcScheduler = (InfPcScheduler)compound;
                    // The outermost loop iterates the Name alternatives. If Name has none, nothing
                    // later runs.
                    foreach (IMatchResult res in this.NamePropMatcher.MultiMatchCompound(nInfPcScheduler.Name, bs, ctxt))
                    {
                        IEnumerable<IMatchResult> items;
                        bs = res;
                        if (nInfPcScheduler.Description.HasValue && this.DescriptionPropMatcher.Specified)
                        {
                            items = this.DescriptionPropMatcher.Matcher.MultiMatchCompound(nInfPcScheduler.Description.Value, bs, ctxt);
                        }
                        else if (!nInfPcScheduler.Description.HasValue && !this.DescriptionPropMatcher.Specified)
                        {
                            items = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // This break ends the enumeration, since it leaves the outermost loop.
                            // The Description mismatch would repeat for every Name alternative.
                            break;
                        }

                        foreach (IMatchResult res1 in items)
                        {
                            IEnumerable<IMatchResult> items1;
                            bs = res1;
                            // The Reusable alternatives extend each accepted Name and Description
                            // pair.
                            foreach (IMatchResult res2 in this.ReusablePropMatcher.MultiMatchCompound(nInfPcScheduler.Reusable, bs, ctxt))
                            {
                                bs = res2;
                                // items1 is reassigned for each Reusable alternative before its
                                // inner loop reads it.
                                if (nInfPcScheduler.VersionNumber.HasValue && this.VersionNumberPropMatcher.Specified)
                                {
                                    items1 = this.VersionNumberPropMatcher.Matcher.MultiMatchCompound(nInfPcScheduler.VersionNumber.Value, bs, ctxt);
                                }
                                else if (!nInfPcScheduler.VersionNumber.HasValue && !this.VersionNumberPropMatcher.Specified)
                                {
                                    items1 = MatchResult.SingleElementSequence(bs);
                                }
                                else
                                {
                                    // A VersionNumber presence mismatch does not depend on the
                                    // running result, so the whole enumeration stops rather than
                                    // retrying other alternatives.
                                    yield break;
                                }

                                foreach (IMatchResult res3 in items1)
                                {
                                    bs = res3;
                                    // ScheduleInfo's matcher extends every combination of the four
                                    // earlier properties. Each of its alternatives is yielded at
                                    // once.
                                    foreach (IMatchResult res4 in this.ScheduleInfoPropMatcher.MultiMatchCompound(nInfPcScheduler.ScheduleInfo, bs, ctxt))
                                    {
                                        bs = res4;
                                        yield return bs;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(InfPcScheduler _: (...))" with five "&amp;"-joined groups for Name,
            /// Description, Reusable, VersionNumber and ScheduleInfo, each followed by its
            /// sub-matcher's pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcScheduler _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Description` :");
                this.DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Reusable` :");
                this.ReusablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.VersionNumber` :");
                this.VersionNumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ScheduleInfo` :");
                this.ScheduleInfoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher para Internal Join
        /// </summary>
        public class InfPcSeblJoinMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required matcher for the join's Name, checked first.
            /// </summary>
            private IMatcher NamePropMatcher;

            /// <summary>
            /// Required matcher for PkTable, checked second.
            /// </summary>
            private IMatcher PkTablePropMatcher;

            /// <summary>
            /// Required matcher for FkTable, checked third.
            /// </summary>
            private IMatcher FkTablePropMatcher;

            /// <summary>
            /// The only optional property of the join. Its Specified flag must agree with whether
            /// OuterJoinRel has a value.
            /// </summary>
            private OptionMatcher OuterJoinRelPropMatcher;

            /// <summary>
            /// Required matcher for SrcCol, checked after the optional OuterJoinRel.
            /// </summary>
            private IMatcher SrcColPropMatcher;

            /// <summary>
            /// Required matcher for DestCol, the last property checked.
            /// </summary>
            private IMatcher DestColPropMatcher;

            /// <summary>
            /// Takes the six matchers in property order and stores them without null checks.
            /// </summary>
            public InfPcSeblJoinMatcher(IMatcher NamePropMatcher, IMatcher PkTablePropMatcher, IMatcher FkTablePropMatcher, OptionMatcher OuterJoinRelPropMatcher, IMatcher SrcColPropMatcher, IMatcher DestColPropMatcher) : base()
            {
                this.NamePropMatcher = NamePropMatcher;
                this.PkTablePropMatcher = PkTablePropMatcher;
                this.FkTablePropMatcher = FkTablePropMatcher;
                this.OuterJoinRelPropMatcher = OuterJoinRelPropMatcher;
                this.SrcColPropMatcher = SrcColPropMatcher;
                this.DestColPropMatcher = DestColPropMatcher;
            }

            /// <summary>
            /// Checks six properties in order, stopping at the first failure, which is returned by
            /// itself. Only OuterJoinRel is gated by the presence rule; the other five always reach
            /// their matchers.
            /// </summary>
            public override IMatchResult Match(AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is InfPcSeblJoin)
                {
                    IMatchResult bs;
                    InfPcSeblJoin nInfPcSeblJoin = (InfPcSeblJoin)compound;
                    result = new MatchResult(true);
                    // Name is checked first, so a non-matching name skips the table and column
                    // checks entirely.
                    bs = this.NamePropMatcher.MatchCompound(nInfPcSeblJoin.Name);
                    if (!bs.Success)
                    {
                        return bs;
                    }

                    result = result.Combine(bs);
                    bs = this.PkTablePropMatcher.MatchCompound(nInfPcSeblJoin.PkTable);
                    if (!bs.Success)
                    {
                        return bs;
                    }

                    result = result.Combine(bs);
                    bs = this.FkTablePropMatcher.MatchCompound(nInfPcSeblJoin.FkTable);
                    if (!bs.Success)
                    {
                        return bs;
                    }

                    result = result.Combine(bs);
                    // OuterJoinRel is present and specified, absent on both sides, or mismatched
                    // and failing. For example, a join with an outer relation against an
                    // unspecified matcher fails here.
                    if (nInfPcSeblJoin.OuterJoinRel.HasValue && this.OuterJoinRelPropMatcher.Specified)
                    {
                        bs = this.OuterJoinRelPropMatcher.Matcher.MatchCompound(nInfPcSeblJoin.OuterJoinRel.Value);
                    }
                    else if (!nInfPcSeblJoin.OuterJoinRel.HasValue && !this.OuterJoinRelPropMatcher.Specified)
                    {
                        bs = new MatchResult(true);
                    }
                    else
                    {
                        bs = MatchResult.Fail;
                    }

                    if (!bs.Success)
                    {
                        return bs;
                    }

                    result = result.Combine(bs);
                    // The column matchers run only after both tables and the outer-join relation
                    // have matched.
                    bs = this.SrcColPropMatcher.MatchCompound(nInfPcSeblJoin.SrcCol);
                    if (!bs.Success)
                    {
                        return bs;
                    }

                    result = result.Combine(bs);
                    bs = this.DestColPropMatcher.MatchCompound(nInfPcSeblJoin.DestCol);
                    if (!bs.Success)
                    {
                        return bs;
                    }

                    // This is reached only when all six checks succeeded. The result combines them
                    // in order.
                    result = result.Combine(bs);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Nested enumeration over Name, PkTable, FkTable, OuterJoinRel, SrcCol and DestCol in
            /// that order. Each level extends the running result from the level above, so the
            /// output is every accepted six-way combination.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is InfPcSeblJoin)
                {
                    InfPcSeblJoin nInfPcSeblJoin = (InfPcSeblJoin)compound;
                    foreach (IMatchResult res in this.NamePropMatcher.MultiMatchCompound(nInfPcSeblJoin.Name, bs, ctxt))
                    {
                        // items is declared once and reassigned per FkTable alternative before its
                        // loop reads it.
                        IEnumerable<IMatchResult> items;
                        bs = res;
                        foreach (IMatchResult res1 in this.PkTablePropMatcher.MultiMatchCompound(nInfPcSeblJoin.PkTable, bs, ctxt))
                        {
                            bs = res1;
                            // FkTable alternatives are tried for each combination of Name and
                            // PkTable.
                            foreach (IMatchResult res2 in this.FkTablePropMatcher.MultiMatchCompound(nInfPcSeblJoin.FkTable, bs, ctxt))
                            {
                                bs = res2;
                                if (nInfPcSeblJoin.OuterJoinRel.HasValue && this.OuterJoinRelPropMatcher.Specified)
                                {
                                    items = this.OuterJoinRelPropMatcher.Matcher.MultiMatchCompound(nInfPcSeblJoin.OuterJoinRel.Value, bs, ctxt);
                                }
                                else if (!nInfPcSeblJoin.OuterJoinRel.HasValue && !this.OuterJoinRelPropMatcher.Specified)
                                {
                                    // Both sides absent: the running result passes through once,
                                    // unchanged.
                                    items = MatchResult.SingleElementSequence(bs);
                                }
                                else
                                {
                                    // The mismatch depends only on the node and the matcher, so
                                    // ending the whole enumeration drops no result that could have
                                    // succeeded.
                                    yield break;
                                }

                                foreach (IMatchResult res3 in items)
                                {
                                    bs = res3;
                                    foreach (IMatchResult res4 in this.SrcColPropMatcher.MultiMatchCompound(nInfPcSeblJoin.SrcCol, bs, ctxt))
                                    {
                                        bs = res4;
                                        // The innermost loop, over DestCol alternatives, yields
                                        // each fully extended result as soon as it is produced.
                                        foreach (IMatchResult res5 in this.DestColPropMatcher.MultiMatchCompound(nInfPcSeblJoin.DestCol, bs, ctxt))
                                        {
                                            bs = res5;
                                            yield return bs;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(InfPcSeblJoin _: (...))" with six "&amp;"-joined groups tagged Name,
            /// PkTable, FkTable, OuterJoinRel, SrcCol and DestCol, each followed by its
            /// sub-matcher's pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcSeblJoin _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PkTable` :");
                this.PkTablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FkTable` :");
                this.FkTablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OuterJoinRel` :");
                this.OuterJoinRelPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SrcCol` :");
                this.SrcColPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DestCol` :");
                this.DestColPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher para Internal Link
        /// </summary>
        public partial class InfPcSeblLinkMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Holds one sub-matcher per link property. The nine plain IMatcher fields are, in the
            /// sibling matchers' terms, the kind applied to a property with no presence test.
            /// </summary>
            private IMatcher NamePropMatcher;

            /// <summary>
            /// Matcher for the ParentBc property.
            /// </summary>
            private IMatcher ParentBcPropMatcher;

            /// <summary>
            /// Matcher for the ChildBc property.
            /// </summary>
            private IMatcher ChildBcPropMatcher;

            /// <summary>
            /// Matcher for the DestBcBaseTable property.
            /// </summary>
            private IMatcher DestBcBaseTablePropMatcher;

            /// <summary>
            /// Matcher for the link's SrcCol property.
            /// </summary>
            private IMatcher SrcColPropMatcher;

            /// <summary>
            /// Matcher for the link's DestCol property.
            /// </summary>
            private IMatcher DestColPropMatcher;

            /// <summary>
            /// Matcher for the InterChildCol property.
            /// </summary>
            private IMatcher InterChildColPropMatcher;

            /// <summary>
            /// Matcher for the InterParentCol property.
            /// </summary>
            private IMatcher InterParentColPropMatcher;

            /// <summary>
            /// Matcher for the InterTable property.
            /// </summary>
            private IMatcher InterTablePropMatcher;

            /// <summary>
            /// The only OptionMatcher among these fields. It is the kind the sibling matchers use
            /// for a nullable property, whose Specified flag must agree with whether a value is
            /// present.
            /// </summary>
            private OptionMatcher PrimaryIdPropMatcher;
        }


        #endregion
    };
}
