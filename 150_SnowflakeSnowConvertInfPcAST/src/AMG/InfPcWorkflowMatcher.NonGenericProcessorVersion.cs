/*
 * Matches an InfPcWorkflow node against a pattern built from one matcher per property, in two
 * modes that check the same properties in the same order. Match makes one pass and gives back a
 * single result: first Name, then fifteen optional scalar properties, then ten list properties,
 * returning at the first part that fails. MultiMatchCompound makes the same pass lazily, with one
 * nested loop per property. Each alternative result one matcher produces becomes the starting
 * result handed to the next matcher, and one result is yielded for each full combination. For
 * every optional property there are three cases: a value that is present and a matcher that is
 * specified are passed to that matcher; if both are absent, the step passes; any other pairing
 * fails.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.Etl.AST.AMG.Tools.Matching;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class InfPcWorkflowMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks a single compound and returns one result. If the compound is not an
            /// InfPcWorkflow, or any property check fails, it returns a failing result. Otherwise
            /// it returns the results of all property checks combined in the order they run. When
            /// it stops early, it returns the failing part's own result rather than the result
            /// built so far, so the caller gets the failure reported by the property that broke the
            /// match.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // Holds the result built so far. Each successful partial result is folded into it
                // with Combine, one property at a time.
                IMatchResult ret;

                // Only an InfPcWorkflow can match. Any other compound, including null, skips every
                // property check and goes to the failing else branch below.
                if (compound is InfPcWorkflow)
                {
                    var c = (InfPcWorkflow)compound;

                    ret = new MatchResult(true); //empty sequence case

                    // One variable is reused for the result of each property check. It is tested
                    // for Success and then combined before the next property overwrites it.
                    IMatchResult partialRes;
                    // Name is matched directly through NamePropMatcher, with no HasValue or
                    // Specified check, so this code always treats it as a required property.
                    partialRes = NamePropMatcher.MatchCompound(c.Name);
                    // This is the first of the early exits that all follow the same pattern.
                    // Stopping here means later properties are never checked once one has failed,
                    // so the order of the checks decides which failure gets reported.
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                    // Three-way presence rule, repeated for each optional property below. With a
                    // value and a specified matcher, the value is handed to that matcher. With no
                    // value and no matcher, the step passes without changing anything. Any mix of
                    // the two fails. Example: a workflow with no Description checked against a
                    // pattern that specifies one falls into the final else branch and fails.
                    if (c.Description.HasValue && DescriptionPropMatcher.Specified)
                    {
                        partialRes = DescriptionPropMatcher.Matcher.MatchCompound(c.Description.Value);
                    }
                    else if (!c.Description.HasValue && !DescriptionPropMatcher.Specified)
                    {
                        // A property absent on both sides counts as a match that adds nothing. It
                        // lets a pattern that says nothing about Description match a workflow that
                        // has none.
                        partialRes = new MatchResult(true);
                    }
                    else
                    {
                        // The mismatch case covers both directions: a value with no matcher
                        // specified, and a matcher specified with no value. So a pattern that
                        // leaves a property unspecified matches only workflows that lack that
                        // property.
                        partialRes = MatchResult.Fail;
                    }
                    if (!partialRes.Success) return partialRes;
                    // Combining only after the Success check means a failed part is never merged
                    // into ret.
                    ret = ret.Combine(partialRes);
                    // ServerName follows the same three-way presence rule as Description, using
                    // ServerNamePropMatcher.
                    if (c.ServerName.HasValue && ServerNamePropMatcher.Specified)
                    {
                        partialRes = ServerNamePropMatcher.Matcher.MatchCompound(c.ServerName.Value);
                    }
                    else if (!c.ServerName.HasValue && !ServerNamePropMatcher.Specified)
                    {
                        partialRes = new MatchResult(true);
                    }
                    else
                    {
                        // For example, a workflow that has a ServerName checked against a pattern
                        // whose ServerNamePropMatcher is not Specified ends up here and makes the
                        // whole Match fail.
                        partialRes = MatchResult.Fail;
                    }
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                    // ServerDomainName applies the same rule. It is checked independently of
                    // ServerName, so one can match while the other fails.
                    if (c.ServerDomainName.HasValue && ServerDomainNamePropMatcher.Specified)
                    {
                        partialRes = ServerDomainNamePropMatcher.Matcher.MatchCompound(c.ServerDomainName.Value);
                    }
                    else if (!c.ServerDomainName.HasValue && !ServerDomainNamePropMatcher.Specified)
                    {
                        partialRes = new MatchResult(true);
                    }
                    else
                    {
                        partialRes = MatchResult.Fail;
                    }
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                    // SuspensionEmail is checked next, with the same presence rule and early
                    // return.
                    if (c.SuspensionEmail.HasValue && SuspensionEmailPropMatcher.Specified)
                    {
                        partialRes = SuspensionEmailPropMatcher.Matcher.MatchCompound(c.SuspensionEmail.Value);
                    }
                    else if (!c.SuspensionEmail.HasValue && !SuspensionEmailPropMatcher.Specified)
                    {
                        partialRes = new MatchResult(true);
                    }
                    else
                    {
                        partialRes = MatchResult.Fail;
                    }
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                    // SchedulerName applies the same presence rule. It is a separate property from
                    // Scheduler, which is checked near the end of the optional block.
                    if (c.SchedulerName.HasValue && SchedulerNamePropMatcher.Specified)
                    {
                        partialRes = SchedulerNamePropMatcher.Matcher.MatchCompound(c.SchedulerName.Value);
                    }
                    else if (!c.SchedulerName.HasValue && !SchedulerNamePropMatcher.Specified)
                    {
                        partialRes = new MatchResult(true);
                    }
                    else
                    {
                        partialRes = MatchResult.Fail;
                    }
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                    // ReusableScheduler is checked through its own matcher under the same
                    // three-way rule.
                    if (c.ReusableScheduler.HasValue && ReusableSchedulerPropMatcher.Specified)
                    {
                        partialRes = ReusableSchedulerPropMatcher.Matcher.MatchCompound(c.ReusableScheduler.Value);
                    }
                    else if (!c.ReusableScheduler.HasValue && !ReusableSchedulerPropMatcher.Specified)
                    {
                        partialRes = new MatchResult(true);
                    }
                    else
                    {
                        partialRes = MatchResult.Fail;
                    }
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                    // IsValid begins a run of properties whose values go to their matchers through
                    // MatchCompound, just like the text-like ones above. The flow of the code does
                    // not change with the type of the property.
                    if (c.IsValid.HasValue && IsValidPropMatcher.Specified)
                    {
                        partialRes = IsValidPropMatcher.Matcher.MatchCompound(c.IsValid.Value);
                    }
                    else if (!c.IsValid.HasValue && !IsValidPropMatcher.Specified)
                    {
                        partialRes = new MatchResult(true);
                    }
                    else
                    {
                        partialRes = MatchResult.Fail;
                    }
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                    // IsEnabled applies the same presence rule, so an absent IsEnabled is not
                    // treated as any default value: it matches only when the pattern also leaves
                    // IsEnabled unspecified.
                    if (c.IsEnabled.HasValue && IsEnabledPropMatcher.Specified)
                    {
                        partialRes = IsEnabledPropMatcher.Matcher.MatchCompound(c.IsEnabled.Value);
                    }
                    else if (!c.IsEnabled.HasValue && !IsEnabledPropMatcher.Specified)
                    {
                        partialRes = new MatchResult(true);
                    }
                    else
                    {
                        partialRes = MatchResult.Fail;
                    }
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                    // SuspendOnError is checked with the same rule and early exit.
                    if (c.SuspendOnError.HasValue && SuspendOnErrorPropMatcher.Specified)
                    {
                        partialRes = SuspendOnErrorPropMatcher.Matcher.MatchCompound(c.SuspendOnError.Value);
                    }
                    else if (!c.SuspendOnError.HasValue && !SuspendOnErrorPropMatcher.Specified)
                    {
                        partialRes = new MatchResult(true);
                    }
                    else
                    {
                        partialRes = MatchResult.Fail;
                    }
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                    // TasksMustRunOnServer is handled exactly like the properties above: a present
                    // value goes to its matcher, absence on both sides passes, and any mix fails.
                    if (c.TasksMustRunOnServer.HasValue && TasksMustRunOnServerPropMatcher.Specified)
                    {
                        partialRes = TasksMustRunOnServerPropMatcher.Matcher.MatchCompound(c.TasksMustRunOnServer.Value);
                    }
                    else if (!c.TasksMustRunOnServer.HasValue && !TasksMustRunOnServerPropMatcher.Specified)
                    {
                        partialRes = new MatchResult(true);
                    }
                    else
                    {
                        partialRes = MatchResult.Fail;
                    }
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                    // VersionNumber is checked next. Like every optional property here, the value
                    // is handed over through .Value only inside the branch where HasValue is true.
                    if (c.VersionNumber.HasValue && VersionNumberPropMatcher.Specified)
                    {
                        partialRes = VersionNumberPropMatcher.Matcher.MatchCompound(c.VersionNumber.Value);
                    }
                    else if (!c.VersionNumber.HasValue && !VersionNumberPropMatcher.Specified)
                    {
                        partialRes = new MatchResult(true);
                    }
                    else
                    {
                        partialRes = MatchResult.Fail;
                    }
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                    // IsService applies the same three-way rule.
                    if (c.IsService.HasValue && IsServicePropMatcher.Specified)
                    {
                        partialRes = IsServicePropMatcher.Matcher.MatchCompound(c.IsService.Value);
                    }
                    else if (!c.IsService.HasValue && !IsServicePropMatcher.Specified)
                    {
                        partialRes = new MatchResult(true);
                    }
                    else
                    {
                        partialRes = MatchResult.Fail;
                    }
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                    // IsRunnableService is checked independently of IsService. Each has its own
                    // matcher, and neither check looks at the other's value.
                    if (c.IsRunnableService.HasValue && IsRunnableServicePropMatcher.Specified)
                    {
                        partialRes = IsRunnableServicePropMatcher.Matcher.MatchCompound(c.IsRunnableService.Value);
                    }
                    else if (!c.IsRunnableService.HasValue && !IsRunnableServicePropMatcher.Specified)
                    {
                        partialRes = new MatchResult(true);
                    }
                    else
                    {
                        partialRes = MatchResult.Fail;
                    }
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                    // ServiceLevelName applies the same presence rule and early exit.
                    if (c.ServiceLevelName.HasValue && ServiceLevelNamePropMatcher.Specified)
                    {
                        partialRes = ServiceLevelNamePropMatcher.Matcher.MatchCompound(c.ServiceLevelName.Value);
                    }
                    else if (!c.ServiceLevelName.HasValue && !ServiceLevelNamePropMatcher.Specified)
                    {
                        partialRes = new MatchResult(true);
                    }
                    else
                    {
                        partialRes = MatchResult.Fail;
                    }
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                    // Scheduler is the last optional property. After it, only the list properties
                    // remain.
                    if (c.Scheduler.HasValue && SchedulerPropMatcher.Specified)
                    {
                        partialRes = SchedulerPropMatcher.Matcher.MatchCompound(c.Scheduler.Value);
                    }
                    else if (!c.Scheduler.HasValue && !SchedulerPropMatcher.Specified)
                    {
                        partialRes = new MatchResult(true);
                    }
                    else
                    {
                        partialRes = MatchResult.Fail;
                    }
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                    // The ten list properties have no presence check. Each is passed whole to its
                    // matcher's Match, with 0 as the first argument, and that matcher alone
                    // decides the result.
                    partialRes = TasksPropMatcher.Match(0, c.Tasks);
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                    // Sessions is matched after Tasks. A failure here returns the Sessions result,
                    // and the lists after it are left unchecked.
                    partialRes = SessionsPropMatcher.Match(0, c.Sessions);
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                    // Worklets are matched with the same 0 first argument as the other list
                    // matchers.
                    partialRes = WorkletsPropMatcher.Match(0, c.Worklets);
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                    // TaskInstances follow. Each list check runs only if every earlier check
                    // succeeded.
                    partialRes = TaskInstancesPropMatcher.Match(0, c.TaskInstances);
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                    // WorkflowLinks are matched next, with the same Success check and Combine
                    // step.
                    partialRes = WorkflowLinksPropMatcher.Match(0, c.WorkflowLinks);
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                    // WorkflowVariables are matched through their own list matcher.
                    partialRes = WorkflowVariablesPropMatcher.Match(0, c.WorkflowVariables);
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                    // WorkflowEvents are matched next in the fixed order.
                    partialRes = WorkflowEventsPropMatcher.Match(0, c.WorkflowEvents);
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                    // Attributes are matched here. Their result joins ret only if it succeeds.
                    partialRes = AttributesPropMatcher.Match(0, c.Attributes);
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                    // MetadataExtensions are the second-to-last list checked.
                    partialRes = MetadataExtensionsPropMatcher.Match(0, c.MetadataExtensions);
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                    // ConWfRunInfos is the last check. If it succeeds, ret now holds the combined
                    // results of all twenty-six checks.
                    partialRes = ConWfRunInfosPropMatcher.Match(0, c.ConWfRunInfos);
                    if (!partialRes.Success) return partialRes;
                    ret = ret.Combine(partialRes);
                }
                else
                {
                    // Reached only when the compound is not an InfPcWorkflow. No property matcher
                    // runs.
                    ret = MatchResult.Fail;
                }

                // The result is either the fully combined one or the failure from a wrong type.
                // Failures on individual properties have already returned above.
                return ret;
            }

            /// <summary>
            /// Enumerates every way the workflow can match, threading the result so far through
            /// each property matcher in the same order Match uses. Each matcher may produce zero,
            /// one or many results for a given input, and each one starts a separate branch for the
            /// properties after it. Example: if Name gives two results, Description gives three for
            /// each, and every other step gives exactly one, the method yields six results. All
            /// three Description extensions of the first Name result come before those of the
            /// second. The enumeration is lazy, so no matcher runs until a caller asks for the next
            /// result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // bs holds the result that is handed into the next matcher. Every loop assigns it
                // its current item before using it, so an inner loop that overwrote it does not
                // leak into the next iteration of an outer loop.
                var bs = currBs;

                // A compound that is not an InfPcWorkflow falls past this block and the method
                // ends, so the sequence is empty rather than holding a failing result.
                if (compound is InfPcWorkflow)
                {
                    var c = (InfPcWorkflow)compound;

                    // The outermost loop covers every Name alternative. Each iteration begins one
                    // branch of the search.
                    foreach (var xf in NamePropMatcher.MultiMatchCompound(c.Name, bs, ctxt))
                    {
                        IEnumerable<IMatchResult> partialMatch;
                        // bs is updated to this Name result before Description is checked, so the
                        // Description matcher extends this branch and not the incoming currBs.
                        bs = xf;
                        // The same three-way presence rule as in Match, but the passing case
                        // builds a sequence of alternatives here instead of a single result.
                        if (c.Description.HasValue && DescriptionPropMatcher.Specified)
                        {
                            partialMatch = DescriptionPropMatcher.Matcher.MultiMatchCompound(c.Description.Value, bs, ctxt);
                        }
                        else
                        if (!c.Description.HasValue && !DescriptionPropMatcher.Specified)
                        {
                            // When both sides are absent, a one-item sequence holding bs unchanged
                            // keeps the branch alive. The number of results is neither multiplied
                            // nor reduced at this step.
                            partialMatch = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // yield break ends the whole enumeration, not just this branch. The
                            // mismatch depends only on the workflow and the pattern, not on bs, so
                            // it happens on the first Name alternative. Results are yielded only
                            // in the innermost loop, so by then none has been produced and the
                            // caller sees an empty sequence.
                            yield break;
                        }
                        // Each Description alternative becomes the starting point for ServerName.
                        // From here on, every property adds one more level of nesting.
                        foreach (var xg in partialMatch)
                        {
                            IEnumerable<IMatchResult> partialMatch2;
                            // The current Description alternative is stored in bs, so the
                            // ServerName matcher and the single-item sequence both start from it.
                            bs = xg;
                            // ServerName is checked under the same presence rule, and its matcher
                            // receives the current branch's result and the shared context.
                            if (c.ServerName.HasValue && ServerNamePropMatcher.Specified)
                            {
                                partialMatch2 = ServerNamePropMatcher.Matcher.MultiMatchCompound(c.ServerName.Value, bs, ctxt);
                            }
                            else
                            if (!c.ServerName.HasValue && !ServerNamePropMatcher.Specified)
                            {
                                partialMatch2 = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // As with Description, a presence mismatch here stops the entire
                                // sequence before any result is yielded.
                                yield break;
                            }
                            foreach (var xh in partialMatch2)
                            {
                                IEnumerable<IMatchResult> partialMatch3;
                                bs = xh;
                                // ServerDomainName adds the third level. Its alternatives multiply
                                // the branches produced so far.
                                if (c.ServerDomainName.HasValue && ServerDomainNamePropMatcher.Specified)
                                {
                                    partialMatch3 = ServerDomainNamePropMatcher.Matcher.MultiMatchCompound(c.ServerDomainName.Value, bs, ctxt);
                                }
                                else
                                if (!c.ServerDomainName.HasValue && !ServerDomainNamePropMatcher.Specified)
                                {
                                    partialMatch3 = MatchResult.SingleElementSequence(bs);
                                }
                                else
                                {
                                    yield break;
                                }
                                // The loop over ServerDomainName alternatives carries each one
                                // into the SuspensionEmail check.
                                foreach (var xi in partialMatch3)
                                {
                                    IEnumerable<IMatchResult> partialMatch4;
                                    bs = xi;
                                    // SuspensionEmail applies the same rule. If its matcher
                                    // returns an empty sequence for a branch, the branch simply
                                    // ends, while other branches go on.
                                    if (c.SuspensionEmail.HasValue && SuspensionEmailPropMatcher.Specified)
                                    {
                                        partialMatch4 = SuspensionEmailPropMatcher.Matcher.MultiMatchCompound(c.SuspensionEmail.Value, bs, ctxt);
                                    }
                                    else
                                    if (!c.SuspensionEmail.HasValue && !SuspensionEmailPropMatcher.Specified)
                                    {
                                        partialMatch4 = MatchResult.SingleElementSequence(bs);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (var xj in partialMatch4)
                                    {
                                        IEnumerable<IMatchResult> partialMatch5;
                                        bs = xj;
                                        // SchedulerName is handled at the next level in the same
                                        // way.
                                        if (c.SchedulerName.HasValue && SchedulerNamePropMatcher.Specified)
                                        {
                                            partialMatch5 = SchedulerNamePropMatcher.Matcher.MultiMatchCompound(c.SchedulerName.Value, bs, ctxt);
                                        }
                                        else
                                        if (!c.SchedulerName.HasValue && !SchedulerNamePropMatcher.Specified)
                                        {
                                            partialMatch5 = MatchResult.SingleElementSequence(bs);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (var xk in partialMatch5)
                                        {
                                            IEnumerable<IMatchResult> partialMatch6;
                                            bs = xk;
                                            // ReusableScheduler follows. Its matcher gets bs as
                                            // extended by every earlier property in this branch.
                                            if (c.ReusableScheduler.HasValue && ReusableSchedulerPropMatcher.Specified)
                                            {
                                                partialMatch6 = ReusableSchedulerPropMatcher.Matcher.MultiMatchCompound(c.ReusableScheduler.Value, bs, ctxt);
                                            }
                                            else
                                            if (!c.ReusableScheduler.HasValue && !ReusableSchedulerPropMatcher.Specified)
                                            {
                                                partialMatch6 = MatchResult.SingleElementSequence(bs);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                            foreach (var xl in partialMatch6)
                                            {
                                                IEnumerable<IMatchResult> partialMatch7;
                                                bs = xl;
                                                // IsValid applies the same three-way rule at this
                                                // depth.
                                                if (c.IsValid.HasValue && IsValidPropMatcher.Specified)
                                                {
                                                    partialMatch7 = IsValidPropMatcher.Matcher.MultiMatchCompound(c.IsValid.Value, bs, ctxt);
                                                }
                                                else
                                                if (!c.IsValid.HasValue && !IsValidPropMatcher.Specified)
                                                {
                                                    partialMatch7 = MatchResult.SingleElementSequence(bs);
                                                }
                                                else
                                                {
                                                    yield break;
                                                }
                                                foreach (var xm in partialMatch7)
                                                {
                                                    IEnumerable<IMatchResult> partialMatch8;
                                                    bs = xm;
                                                    // IsEnabled is handled the same way. A mismatch at
                                                    // this depth still yields nothing, because no inner
                                                    // loop has been reached yet.
                                                    if (c.IsEnabled.HasValue && IsEnabledPropMatcher.Specified)
                                                    {
                                                        partialMatch8 = IsEnabledPropMatcher.Matcher.MultiMatchCompound(c.IsEnabled.Value, bs, ctxt);
                                                    }
                                                    else
                                                    if (!c.IsEnabled.HasValue && !IsEnabledPropMatcher.Specified)
                                                    {
                                                        partialMatch8 = MatchResult.SingleElementSequence(bs);
                                                    }
                                                    else
                                                    {
                                                        yield break;
                                                    }
                                                    foreach (var xn in partialMatch8)
                                                    {
                                                        IEnumerable<IMatchResult> partialMatch9;
                                                        bs = xn;
                                                        // SuspendOnError continues the chain with the same
                                                        // rule.
                                                        if (c.SuspendOnError.HasValue && SuspendOnErrorPropMatcher.Specified)
                                                        {
                                                            partialMatch9 = SuspendOnErrorPropMatcher.Matcher.MultiMatchCompound(c.SuspendOnError.Value, bs, ctxt);
                                                        }
                                                        else
                                                        if (!c.SuspendOnError.HasValue && !SuspendOnErrorPropMatcher.Specified)
                                                        {
                                                            partialMatch9 = MatchResult.SingleElementSequence(bs);
                                                        }
                                                        else
                                                        {
                                                            yield break;
                                                        }
                                                        foreach (var xo in partialMatch9)
                                                        {
                                                            IEnumerable<IMatchResult> partialMatch10;
                                                            bs = xo;
                                                            // TasksMustRunOnServer adds its alternatives to each
                                                            // branch that has survived the levels above.
                                                            if (c.TasksMustRunOnServer.HasValue && TasksMustRunOnServerPropMatcher.Specified)
                                                            {
                                                                partialMatch10 = TasksMustRunOnServerPropMatcher.Matcher.MultiMatchCompound(c.TasksMustRunOnServer.Value, bs, ctxt);
                                                            }
                                                            else
                                                            if (!c.TasksMustRunOnServer.HasValue && !TasksMustRunOnServerPropMatcher.Specified)
                                                            {
                                                                partialMatch10 = MatchResult.SingleElementSequence(bs);
                                                            }
                                                            else
                                                            {
                                                                yield break;
                                                            }
                                                            foreach (var xp in partialMatch10)
                                                            {
                                                                IEnumerable<IMatchResult> partialMatch11;
                                                                bs = xp;
                                                                // VersionNumber applies the same presence rule and
                                                                // nesting.
                                                                if (c.VersionNumber.HasValue && VersionNumberPropMatcher.Specified)
                                                                {
                                                                    partialMatch11 = VersionNumberPropMatcher.Matcher.MultiMatchCompound(c.VersionNumber.Value, bs, ctxt);
                                                                }
                                                                else
                                                                if (!c.VersionNumber.HasValue && !VersionNumberPropMatcher.Specified)
                                                                {
                                                                    partialMatch11 = MatchResult.SingleElementSequence(bs);
                                                                }
                                                                else
                                                                {
                                                                    yield break;
                                                                }
                                                                foreach (var xq in partialMatch11)
                                                                {
                                                                    IEnumerable<IMatchResult> partialMatch12;
                                                                    bs = xq;
                                                                    // IsService is checked at the next level and is
                                                                    // independent of IsRunnableService below.
                                                                    if (c.IsService.HasValue && IsServicePropMatcher.Specified)
                                                                    {
                                                                        partialMatch12 = IsServicePropMatcher.Matcher.MultiMatchCompound(c.IsService.Value, bs, ctxt);
                                                                    }
                                                                    else
                                                                    if (!c.IsService.HasValue && !IsServicePropMatcher.Specified)
                                                                    {
                                                                        partialMatch12 = MatchResult.SingleElementSequence(bs);
                                                                    }
                                                                    else
                                                                    {
                                                                        yield break;
                                                                    }
                                                                    foreach (var xr in partialMatch12)
                                                                    {
                                                                        IEnumerable<IMatchResult> partialMatch13;
                                                                        bs = xr;
                                                                        // IsRunnableService applies the same rule. Its
                                                                        // alternatives start the branches for
                                                                        // ServiceLevelName.
                                                                        if (c.IsRunnableService.HasValue && IsRunnableServicePropMatcher.Specified)
                                                                        {
                                                                            partialMatch13 = IsRunnableServicePropMatcher.Matcher.MultiMatchCompound(c.IsRunnableService.Value, bs, ctxt);
                                                                        }
                                                                        else
                                                                        if (!c.IsRunnableService.HasValue && !IsRunnableServicePropMatcher.Specified)
                                                                        {
                                                                            partialMatch13 = MatchResult.SingleElementSequence(bs);
                                                                        }
                                                                        else
                                                                        {
                                                                            yield break;
                                                                        }
                                                                        foreach (var xs in partialMatch13)
                                                                        {
                                                                            IEnumerable<IMatchResult> partialMatch14;
                                                                            bs = xs;
                                                                            // ServiceLevelName is the second-to-last optional
                                                                            // property in the chain.
                                                                            if (c.ServiceLevelName.HasValue && ServiceLevelNamePropMatcher.Specified)
                                                                            {
                                                                                partialMatch14 = ServiceLevelNamePropMatcher.Matcher.MultiMatchCompound(c.ServiceLevelName.Value, bs, ctxt);
                                                                            }
                                                                            else
                                                                            if (!c.ServiceLevelName.HasValue && !ServiceLevelNamePropMatcher.Specified)
                                                                            {
                                                                                partialMatch14 = MatchResult.SingleElementSequence(bs);
                                                                            }
                                                                            else
                                                                            {
                                                                                yield break;
                                                                            }
                                                                            foreach (var xt in partialMatch14)
                                                                            {
                                                                                IEnumerable<IMatchResult> partialMatch15;
                                                                                bs = xt;
                                                                                // Scheduler is the last optional property. Its
                                                                                // alternatives lead into the list matchers, which
                                                                                // need no presence check.
                                                                                if (c.Scheduler.HasValue && SchedulerPropMatcher.Specified)
                                                                                {
                                                                                    partialMatch15 = SchedulerPropMatcher.Matcher.MultiMatchCompound(c.Scheduler.Value, bs, ctxt);
                                                                                }
                                                                                else
                                                                                if (!c.Scheduler.HasValue && !SchedulerPropMatcher.Specified)
                                                                                {
                                                                                    partialMatch15 = MatchResult.SingleElementSequence(bs);
                                                                                }
                                                                                else
                                                                                {
                                                                                    // The final presence exit. Past this point, only
                                                                                    // list matchers that return empty sequences can cut
                                                                                    // branches.
                                                                                    yield break;
                                                                                }
                                                                                foreach (var xu in partialMatch15)
                                                                                {
                                                                                    // Each Scheduler alternative becomes the starting
                                                                                    // result for the Tasks list matcher.
                                                                                    bs = xu;
                                                                                    // List properties are enumerated through MultiMatch
                                                                                    // with 0 as the first argument, mirroring Match. An
                                                                                    // empty result for one branch only ends that branch.
                                                                                    foreach (var xv in TasksPropMatcher.MultiMatch(0, c.Tasks, bs, ctxt))
                                                                                    {
                                                                                        bs = xv;
                                                                                        // Sessions alternatives nest inside each Tasks
                                                                                        // alternative, in the same order Match uses.
                                                                                        foreach (var xw in SessionsPropMatcher.MultiMatch(0, c.Sessions, bs, ctxt))
                                                                                        {
                                                                                            bs = xw;
                                                                                            // Worklets continue the chain from the current
                                                                                            // Sessions result.
                                                                                            foreach (var xx in WorkletsPropMatcher.MultiMatch(0, c.Worklets, bs, ctxt))
                                                                                            {
                                                                                                bs = xx;
                                                                                                // TaskInstances extend each surviving branch.
                                                                                                foreach (var xy in TaskInstancesPropMatcher.MultiMatch(0, c.TaskInstances, bs, ctxt))
                                                                                                {
                                                                                                    bs = xy;
                                                                                                    // WorkflowLinks are matched from the result carried
                                                                                                    // in bs.
                                                                                                    foreach (var xz in WorkflowLinksPropMatcher.MultiMatch(0, c.WorkflowLinks, bs, ctxt))
                                                                                                    {
                                                                                                        bs = xz;
                                                                                                        // WorkflowVariables follow, nested inside
                                                                                                        // WorkflowLinks.
                                                                                                        foreach (var ya in WorkflowVariablesPropMatcher.MultiMatch(0, c.WorkflowVariables, bs, ctxt))
                                                                                                        {
                                                                                                            bs = ya;
                                                                                                            // WorkflowEvents extend the branch next.
                                                                                                            foreach (var yb in WorkflowEventsPropMatcher.MultiMatch(0, c.WorkflowEvents, bs, ctxt))
                                                                                                            {
                                                                                                                bs = yb;
                                                                                                                // Attributes are matched from the current result of
                                                                                                                // the branch.
                                                                                                                foreach (var yc in AttributesPropMatcher.MultiMatch(0, c.Attributes, bs, ctxt))
                                                                                                                {
                                                                                                                    bs = yc;
                                                                                                                    // MetadataExtensions are the second-to-last list
                                                                                                                    // matcher.
                                                                                                                    foreach (var yd in MetadataExtensionsPropMatcher.MultiMatch(0, c.MetadataExtensions, bs, ctxt))
                                                                                                                    {
                                                                                                                        bs = yd;
                                                                                                                        // ConWfRunInfos is the innermost loop. Each of its
                                                                                                                        // alternatives is a complete match across all
                                                                                                                        // twenty-six properties.
                                                                                                                        foreach (var ye in ConWfRunInfosPropMatcher.MultiMatch(0, c.ConWfRunInfos, bs, ctxt))
                                                                                                                        {
                                                                                                                            bs = ye;
                                                                                                                            // This is the only yield in the method. Every result
                                                                                                                            // reflects one choice of alternative at every level,
                                                                                                                            // and the caller can stop enumerating at any point
                                                                                                                            // to skip the remaining combinations.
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
