/*
 * Matches DTSX event-handler AST nodes against a pattern by backtracking over their properties,
 * and renders that pattern as text. It also declares the per-property matcher fields for
 * executable nodes. MultiMatchCompound passes one running match result through a fixed chain of 24
 * property matchers, each fed the result of the one before, so a yielded result carries the
 * bindings of every property. GenerateMatchinePattern writes the same 24 properties in the same
 * order as an &-joined list of clauses, so adding or moving a property means editing both methods.
 * Property matchers come in three kinds: plain matchers for required values, option matchers for
 * values that may be absent, and sequence matchers for lists.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
    using Zenletia.Common.Tools;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class DtsxEventHandlerMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Lazily lists every way the handler can satisfy all property matchers, starting from
            /// currBs. It is an iterator, so no sub-matcher runs until the caller enumerates, and
            /// work stops when the caller stops. The number of results is the number of paths
            /// through the nested loops. For example, if Description gives 2 results and every
            /// later matcher gives 1 for each, exactly 2 results come out. If some matcher gives
            /// none on every path, nothing comes out. A compound that is not a DtsxEventHandler
            /// fails the type test and yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // md is the running result. Every loop body below overwrites it with its own
                // current item before going deeper, and that is what restores it when an outer
                // loop moves to its next alternative. Without those reassignments, the bindings
                // left by one inner branch would leak into the next sibling branch.
                var md = currBs;
                // The type pattern both filters out other node kinds and gives typed access to the
                // handler's properties through c.
                if (compound is DtsxEventHandler c)
                {

                    // Optional properties use a three-way check. If the value is present and the
                    // matcher is specified, the inner matcher decides. If both are absent, md
                    // passes through unchanged as a one-item sequence. Any other pairing ends the
                    // whole method.
                    IEnumerable<IMatchResult> DescriptionProp;
                    // The test reads only c and the matcher, never md, so it gives the same answer
                    // on every outer alternative. If it fails, it fails on the first visit, before
                    // anything could be yielded, so it simply means zero results. For example, a
                    // handler that has a Description matched against a pattern that leaves
                    // Description unspecified produces nothing.
                    if (c.Description.HasValue && DescriptionPropMatcher.Specified)
                        DescriptionProp = DescriptionPropMatcher.Matcher.MultiMatchCompound(c.Description.Value, md, ctxt);
                    else if (!c.Description.HasValue && !DescriptionPropMatcher.Specified)
                        DescriptionProp = MatchResult.SingleElementSequence(md);
                    else
                        yield break;

                    // Description comes first, so its results seed every later matcher. Two
                    // Description results mean the whole chain below runs twice, once from each.
                    foreach (var DescriptionPropMatchResult in DescriptionProp)
                    {
                        // From here on md holds the Description bindings, and the DTSID matcher
                        // must see them.
                        md = DescriptionPropMatchResult;

                        // DTSID takes no option check: the handler's value is handed straight to
                        // the matcher, which alone decides whether it fits and how many ways.
                        foreach (var DTSIDPropMatchResult in DTSIDPropMatcher.MultiMatchCompound(c.DTSID, md, ctxt))
                        {
                            md = DTSIDPropMatchResult;

                            // CreationName is likewise required and is matched against the result
                            // that already carries the Description and DTSID bindings.
                            foreach (var CreationNamePropMatchResult in CreationNamePropMatcher.MultiMatchCompound(c.CreationName, md, ctxt))
                            {
                                md = CreationNamePropMatchResult;

                                IEnumerable<IMatchResult> ObjectNameProp;
                                // The yield break in this branch ends the whole iterator, not just
                                // this loop. Because the condition depends only on c and the
                                // matcher, stopping outright loses no result that moving to the
                                // next outer alternative would have found.
                                if (c.ObjectName.HasValue && ObjectNamePropMatcher.Specified)
                                    ObjectNameProp = ObjectNamePropMatcher.Matcher.MultiMatchCompound(c.ObjectName.Value, md, ctxt);
                                else if (!c.ObjectName.HasValue && !ObjectNamePropMatcher.Specified)
                                    ObjectNameProp = MatchResult.SingleElementSequence(md);
                                else
                                    yield break;

                                // Each ObjectName result opens its own branch. If CreationName
                                // gave 1 result and ObjectName gives 2, two independent paths
                                // reach ForceExecValue.
                                foreach (var ObjectNamePropMatchResult in ObjectNameProp)
                                {
                                    md = ObjectNamePropMatchResult;

                                    IEnumerable<IMatchResult> ForceExecValueProp;
                                    // ForceExecValue is optional and follows the same
                                    // present-and-specified versus both-absent rule as Description
                                    // and ObjectName.
                                    if (c.ForceExecValue.HasValue && ForceExecValuePropMatcher.Specified)
                                        ForceExecValueProp = ForceExecValuePropMatcher.Matcher.MultiMatchCompound(c.ForceExecValue.Value, md, ctxt);
                                    else if (!c.ForceExecValue.HasValue && !ForceExecValuePropMatcher.Specified)
                                        ForceExecValueProp = MatchResult.SingleElementSequence(md);
                                    else
                                        yield break;

                                    foreach (var ForceExecValuePropMatchResult in ForceExecValueProp)
                                    {
                                        md = ForceExecValuePropMatchResult;

                                        IEnumerable<IMatchResult> ExecValueProp;
                                        // Branching multiplies down the chain. If 2 paths reach
                                        // here and ExecValue gives 3 results on each, 6 paths go
                                        // on to ForceExecutionResult.
                                        if (c.ExecValue.HasValue && ExecValuePropMatcher.Specified)
                                            ExecValueProp = ExecValuePropMatcher.Matcher.MultiMatchCompound(c.ExecValue.Value, md, ctxt);
                                        else if (!c.ExecValue.HasValue && !ExecValuePropMatcher.Specified)
                                            ExecValueProp = MatchResult.SingleElementSequence(md);
                                        else
                                            yield break;

                                        foreach (var ExecValuePropMatchResult in ExecValueProp)
                                        {
                                            md = ExecValuePropMatchResult;

                                            IEnumerable<IMatchResult> ForceExecutionResultProp;
                                            // ForceExecutionResult is optional. A pattern that
                                            // specifies it rejects any handler that lacks the
                                            // value, before the inner matcher is ever called.
                                            if (c.ForceExecutionResult.HasValue && ForceExecutionResultPropMatcher.Specified)
                                                ForceExecutionResultProp = ForceExecutionResultPropMatcher.Matcher.MultiMatchCompound(c.ForceExecutionResult.Value, md, ctxt);
                                            else if (!c.ForceExecutionResult.HasValue && !ForceExecutionResultPropMatcher.Specified)
                                                ForceExecutionResultProp = MatchResult.SingleElementSequence(md);
                                            else
                                                yield break;

                                            foreach (var ForceExecutionResultPropMatchResult in ForceExecutionResultProp)
                                            {
                                                md = ForceExecutionResultPropMatchResult;

                                                IEnumerable<IMatchResult> DisabledProp;
                                                // With the Disabled matcher left unspecified, only
                                                // handlers whose Disabled has no value can continue.
                                                // A handler that carries any Disabled value yields
                                                // nothing.
                                                if (c.Disabled.HasValue && DisabledPropMatcher.Specified)
                                                    DisabledProp = DisabledPropMatcher.Matcher.MultiMatchCompound(c.Disabled.Value, md, ctxt);
                                                else if (!c.Disabled.HasValue && !DisabledPropMatcher.Specified)
                                                    DisabledProp = MatchResult.SingleElementSequence(md);
                                                else
                                                    yield break;

                                                foreach (var DisabledPropMatchResult in DisabledProp)
                                                {
                                                    md = DisabledPropMatchResult;

                                                    IEnumerable<IMatchResult> FailPackageOnFailureProp;
                                                    // FailPackageOnFailure is optional and is matched
                                                    // with everything bound by the earlier properties
                                                    // available in md.
                                                    if (c.FailPackageOnFailure.HasValue && FailPackageOnFailurePropMatcher.Specified)
                                                        FailPackageOnFailureProp = FailPackageOnFailurePropMatcher.Matcher.MultiMatchCompound(c.FailPackageOnFailure.Value, md, ctxt);
                                                    else if (!c.FailPackageOnFailure.HasValue && !FailPackageOnFailurePropMatcher.Specified)
                                                        FailPackageOnFailureProp = MatchResult.SingleElementSequence(md);
                                                    else
                                                        yield break;

                                                    foreach (var FailPackageOnFailurePropMatchResult in FailPackageOnFailureProp)
                                                    {
                                                        md = FailPackageOnFailurePropMatchResult;

                                                        IEnumerable<IMatchResult> FailParentOnFailureProp;
                                                        // FailParentOnFailure is optional and uses the same
                                                        // three-way check, placed after FailPackageOnFailure
                                                        // in both this chain and the text pattern.
                                                        if (c.FailParentOnFailure.HasValue && FailParentOnFailurePropMatcher.Specified)
                                                            FailParentOnFailureProp = FailParentOnFailurePropMatcher.Matcher.MultiMatchCompound(c.FailParentOnFailure.Value, md, ctxt);
                                                        else if (!c.FailParentOnFailure.HasValue && !FailParentOnFailurePropMatcher.Specified)
                                                            FailParentOnFailureProp = MatchResult.SingleElementSequence(md);
                                                        else
                                                            yield break;

                                                        foreach (var FailParentOnFailurePropMatchResult in FailParentOnFailureProp)
                                                        {
                                                            md = FailParentOnFailurePropMatchResult;

                                                            IEnumerable<IMatchResult> MaxErrorCountProp;
                                                            // MaxErrorCount is optional; its inner matcher gets
                                                            // the unwrapped value, not the option wrapper.
                                                            if (c.MaxErrorCount.HasValue && MaxErrorCountPropMatcher.Specified)
                                                                MaxErrorCountProp = MaxErrorCountPropMatcher.Matcher.MultiMatchCompound(c.MaxErrorCount.Value, md, ctxt);
                                                            else if (!c.MaxErrorCount.HasValue && !MaxErrorCountPropMatcher.Specified)
                                                                MaxErrorCountProp = MatchResult.SingleElementSequence(md);
                                                            else
                                                                yield break;

                                                            foreach (var MaxErrorCountPropMatchResult in MaxErrorCountProp)
                                                            {
                                                                // Resetting md at the top of each loop body matters
                                                                // most this deep: several outer alternatives may
                                                                // pass through here, and each must start from its
                                                                // own bindings.
                                                                md = MaxErrorCountPropMatchResult;

                                                                IEnumerable<IMatchResult> ISOLevelProp;
                                                                // ISOLevel is optional and is checked with the same
                                                                // rule.
                                                                if (c.ISOLevel.HasValue && ISOLevelPropMatcher.Specified)
                                                                    ISOLevelProp = ISOLevelPropMatcher.Matcher.MultiMatchCompound(c.ISOLevel.Value, md, ctxt);
                                                                else if (!c.ISOLevel.HasValue && !ISOLevelPropMatcher.Specified)
                                                                    ISOLevelProp = MatchResult.SingleElementSequence(md);
                                                                else
                                                                    yield break;

                                                                foreach (var ISOLevelPropMatchResult in ISOLevelProp)
                                                                {
                                                                    md = ISOLevelPropMatchResult;

                                                                    IEnumerable<IMatchResult> LocaleIDProp;
                                                                    // LocaleID is optional and is checked with the same
                                                                    // rule.
                                                                    if (c.LocaleID.HasValue && LocaleIDPropMatcher.Specified)
                                                                        LocaleIDProp = LocaleIDPropMatcher.Matcher.MultiMatchCompound(c.LocaleID.Value, md, ctxt);
                                                                    else if (!c.LocaleID.HasValue && !LocaleIDPropMatcher.Specified)
                                                                        LocaleIDProp = MatchResult.SingleElementSequence(md);
                                                                    else
                                                                        yield break;

                                                                    foreach (var LocaleIDPropMatchResult in LocaleIDProp)
                                                                    {
                                                                        md = LocaleIDPropMatchResult;

                                                                        IEnumerable<IMatchResult> TransactionOptionProp;
                                                                        // TransactionOption is optional and is checked with
                                                                        // the same rule.
                                                                        if (c.TransactionOption.HasValue && TransactionOptionPropMatcher.Specified)
                                                                            TransactionOptionProp = TransactionOptionPropMatcher.Matcher.MultiMatchCompound(c.TransactionOption.Value, md, ctxt);
                                                                        else if (!c.TransactionOption.HasValue && !TransactionOptionPropMatcher.Specified)
                                                                            TransactionOptionProp = MatchResult.SingleElementSequence(md);
                                                                        else
                                                                            yield break;

                                                                        foreach (var TransactionOptionPropMatchResult in TransactionOptionProp)
                                                                        {
                                                                            md = TransactionOptionPropMatchResult;

                                                                            IEnumerable<IMatchResult> DelayValidationProp;
                                                                            // DelayValidation is optional and is checked with
                                                                            // the same rule.
                                                                            if (c.DelayValidation.HasValue && DelayValidationPropMatcher.Specified)
                                                                                DelayValidationProp = DelayValidationPropMatcher.Matcher.MultiMatchCompound(c.DelayValidation.Value, md, ctxt);
                                                                            else if (!c.DelayValidation.HasValue && !DelayValidationPropMatcher.Specified)
                                                                                DelayValidationProp = MatchResult.SingleElementSequence(md);
                                                                            else
                                                                                yield break;

                                                                            foreach (var DelayValidationPropMatchResult in DelayValidationProp)
                                                                            {
                                                                                md = DelayValidationPropMatchResult;

                                                                                IEnumerable<IMatchResult> ExecValueTypeProp;
                                                                                // ExecValueType is handled as optional here, like
                                                                                // the other option properties of the handler.
                                                                                if (c.ExecValueType.HasValue && ExecValueTypePropMatcher.Specified)
                                                                                    ExecValueTypeProp = ExecValueTypePropMatcher.Matcher.MultiMatchCompound(c.ExecValueType.Value, md, ctxt);
                                                                                else if (!c.ExecValueType.HasValue && !ExecValueTypePropMatcher.Specified)
                                                                                    ExecValueTypeProp = MatchResult.SingleElementSequence(md);
                                                                                else
                                                                                    yield break;

                                                                                foreach (var ExecValueTypePropMatchResult in ExecValueTypeProp)
                                                                                {
                                                                                    md = ExecValueTypePropMatchResult;

                                                                                    IEnumerable<IMatchResult> EventIDProp;
                                                                                    // EventID is the last optional property before the
                                                                                    // required name and reference.
                                                                                    if (c.EventID.HasValue && EventIDPropMatcher.Specified)
                                                                                        EventIDProp = EventIDPropMatcher.Matcher.MultiMatchCompound(c.EventID.Value, md, ctxt);
                                                                                    else if (!c.EventID.HasValue && !EventIDPropMatcher.Specified)
                                                                                        EventIDProp = MatchResult.SingleElementSequence(md);
                                                                                    else
                                                                                        yield break;

                                                                                    foreach (var EventIDPropMatchResult in EventIDProp)
                                                                                    {
                                                                                        md = EventIDPropMatchResult;

                                                                                        // EventName is required and is matched directly with
                                                                                        // no presence check.
                                                                                        foreach (var EventNamePropMatchResult in EventNamePropMatcher.MultiMatchCompound(c.EventName, md, ctxt))
                                                                                        {
                                                                                            md = EventNamePropMatchResult;

                                                                                            // RefId is required and is matched directly against
                                                                                            // the result carrying every earlier binding.
                                                                                            foreach (var RefIdPropMatchResult in RefIdPropMatcher.MultiMatchCompound(c.RefId, md, ctxt))
                                                                                            {
                                                                                                md = RefIdPropMatchResult;

                                                                                                // List properties go through MultiMatch with a start
                                                                                                // index of 0, so matching begins at the list's first
                                                                                                // element. Each way the sequence pattern fits the
                                                                                                // list is yielded as a separate result and becomes
                                                                                                // its own branch.
                                                                                                foreach (var PropertyExpressionsPropMatchResult in PropertyExpressionsPropMatcher.MultiMatch(0, c.PropertyExpressions, md, ctxt))
                                                                                                {
                                                                                                    md = PropertyExpressionsPropMatchResult;

                                                                                                    // Variables is a list and is matched from element 0
                                                                                                    // the same way, seeded with the PropertyExpressions
                                                                                                    // bindings.
                                                                                                    foreach (var VariablesPropMatchResult in VariablesPropMatcher.MultiMatch(0, c.Variables, md, ctxt))
                                                                                                    {
                                                                                                        md = VariablesPropMatchResult;

                                                                                                        IEnumerable<IMatchResult> LoggingOptionsProp;
                                                                                                        // LoggingOptions is optional and returns to the
                                                                                                        // three-way check after the two list properties.
                                                                                                        if (c.LoggingOptions.HasValue && LoggingOptionsPropMatcher.Specified)
                                                                                                            LoggingOptionsProp = LoggingOptionsPropMatcher.Matcher.MultiMatchCompound(c.LoggingOptions.Value, md, ctxt);
                                                                                                        else if (!c.LoggingOptions.HasValue && !LoggingOptionsPropMatcher.Specified)
                                                                                                            LoggingOptionsProp = MatchResult.SingleElementSequence(md);
                                                                                                        else
                                                                                                            yield break;

                                                                                                        foreach (var LoggingOptionsPropMatchResult in LoggingOptionsProp)
                                                                                                        {
                                                                                                            md = LoggingOptionsPropMatchResult;

                                                                                                            IEnumerable<IMatchResult> ExecutablesProp;
                                                                                                            // Executables is handled as an optional single
                                                                                                            // value, not as a list, so it uses the option check
                                                                                                            // instead of MultiMatch.
                                                                                                            if (c.Executables.HasValue && ExecutablesPropMatcher.Specified)
                                                                                                                ExecutablesProp = ExecutablesPropMatcher.Matcher.MultiMatchCompound(c.Executables.Value, md, ctxt);
                                                                                                            else if (!c.Executables.HasValue && !ExecutablesPropMatcher.Specified)
                                                                                                                ExecutablesProp = MatchResult.SingleElementSequence(md);
                                                                                                            else
                                                                                                                yield break;

                                                                                                            foreach (var ExecutablesPropMatchResult in ExecutablesProp)
                                                                                                            {
                                                                                                                md = ExecutablesPropMatchResult;

                                                                                                                // PrecedenceConstraints is the last property, and
                                                                                                                // each of its results is a complete match for the
                                                                                                                // whole handler.
                                                                                                                foreach (var PrecedenceConstraintsPropMatchResult in PrecedenceConstraintsPropMatcher.MultiMatch(0, c.PrecedenceConstraints, md, ctxt))
                                                                                                                {
                                                                                                                    md = PrecedenceConstraintsPropMatchResult;

                                                                                                                    // A result is yielded only after all 24 properties
                                                                                                                    // have matched on this path. When the caller asks
                                                                                                                    // for more, the innermost loop resumes first, then
                                                                                                                    // the outer ones, so results come out in depth-first
                                                                                                                    // order.
                                                                                                                    yield return md;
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

            #region Match machine pattern generation

            /// <summary>
            /// Renders the pattern as text in the form (DtsxEventHandler _: ((@`_.Description`
            /// :D)&amp;(@`_.DTSID` :T)&amp;...)), where each property matcher writes its own text
            /// in place of D, T and so on. With only two properties the output would be
            /// (DtsxEventHandler _: ((@`_.Description` :D)&amp;(@`_.DTSID` :T))). The clause order
            /// matches the property order in MultiMatchCompound.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Opens the outermost group, which the final Append closes.
                builder.Append("(");

                //Matcher<DtsxEventHandler> with properties appended
                builder.Append("DtsxEventHandler _");
                // Opens the group that holds the clause list; it is closed by the second-to-last
                // Append.
                builder.Append($": (");

                // Each clause gets its own parentheses, which keep a property's label and the text
                // its matcher appends together, apart from the & separators.
                builder.Append("(");
                // The first clause has no leading &. Every later clause starts with one, so
                // separators fall only between clauses and never at either end.
                builder.Append($"@`_.Description` :");
                // The sub-pattern is delegated to the property's matcher. This method writes only
                // the label and the brackets around it.
                DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                // The & joins this clause to the previous one, and the same separator comes before
                // every clause that follows.
                builder.Append("&");
                builder.Append("(");
                // DTSID's clause has the same shape as the optional ones; any difference between
                // required and optional lies only in what its matcher appends.
                builder.Append($"@`_.DTSID` :");
                DTSIDPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append($"@`_.CreationName` :");
                CreationNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append($"@`_.ObjectName` :");
                ObjectNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append($"@`_.ForceExecValue` :");
                ForceExecValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append($"@`_.ExecValue` :");
                ExecValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append($"@`_.ForceExecutionResult` :");
                ForceExecutionResultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append($"@`_.Disabled` :");
                DisabledPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append($"@`_.FailPackageOnFailure` :");
                FailPackageOnFailurePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append($"@`_.FailParentOnFailure` :");
                FailParentOnFailurePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append($"@`_.MaxErrorCount` :");
                MaxErrorCountPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append($"@`_.ISOLevel` :");
                ISOLevelPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append($"@`_.LocaleID` :");
                LocaleIDPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append($"@`_.TransactionOption` :");
                TransactionOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append($"@`_.DelayValidation` :");
                DelayValidationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append($"@`_.ExecValueType` :");
                ExecValueTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append($"@`_.EventID` :");
                EventIDPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append($"@`_.EventName` :");
                EventNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append($"@`_.RefId` :");
                RefIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                // The list properties appear as ordinary clauses too; their sequence matchers
                // write their own text.
                builder.Append($"@`_.PropertyExpressions` :");
                PropertyExpressionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append($"@`_.Variables` :");
                VariablesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append($"@`_.LoggingOptions` :");
                LoggingOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append($"@`_.Executables` :");
                ExecutablesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                // PrecedenceConstraints is the last clause, so no & follows it.
                builder.Append($"@`_.PrecedenceConstraints` :");
                PrecedenceConstraintsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                // Closes the clause-list group opened after the colon.
                builder.Append(")");

                // Closes the outermost group, leaving the parentheses balanced.
                builder.Append(")");
            }
            #endregion
        }

        public partial class DtsxExecutableMatcher : BaseTypeMatcher
        {
            #region Property matchers

            /// <summary>
            /// Required properties are held as plain IMatcher fields. Optional ones use
            /// OptionMatcher, whose Specified and Matcher members drive the three-way check in the
            /// handler matcher above. Lists use ISeqMatcher of the item's node type.
            /// </summary>
            Zenletia.Common.Tools.Matching.IMatcher RefIdPropMatcher;
            Zenletia.Common.Tools.Matching.IMatcher ExecutableTypePropMatcher;
            /// <summary>
            /// Option matchers for executable properties that may be absent, following the same
            /// kind split as the handler matcher.
            /// </summary>
            OptionMatcher DisableEventHandlersPropMatcher;
            OptionMatcher ForceExecValuePropMatcher;
            OptionMatcher ExecValuePropMatcher;
            OptionMatcher ForceExecutionResultPropMatcher;
            OptionMatcher DisabledPropMatcher;
            OptionMatcher FailPackageOnFailurePropMatcher;
            OptionMatcher FailParentOnFailurePropMatcher;
            OptionMatcher MaxErrorCountPropMatcher;
            OptionMatcher ISOLevelPropMatcher;
            OptionMatcher LocaleIDPropMatcher;
            OptionMatcher TransactionOptionPropMatcher;
            OptionMatcher DelayValidationPropMatcher;
            /// <summary>
            /// In this type ExecValueType is declared as IMatcher rather than OptionMatcher, unlike
            /// the optional handling of the same-named property in the handler matcher.
            /// </summary>
            Zenletia.Common.Tools.Matching.IMatcher ExecValueTypePropMatcher;
            OptionMatcher DescriptionPropMatcher;
            Zenletia.Common.Tools.Matching.IMatcher DTSIDPropMatcher;
            Zenletia.Common.Tools.Matching.IMatcher CreationNamePropMatcher;
            OptionMatcher ObjectNamePropMatcher;
            /// <summary>
            /// This run of OptionMatcher fields goes through LastModifiedProductVersionPropMatcher;
            /// each one covers one optional property of the executable node.
            /// </summary>
            OptionMatcher VersionCommentsPropMatcher;
            OptionMatcher CreatorNamePropMatcher;
            OptionMatcher CreatorComputerNamePropMatcher;
            OptionMatcher CreationDatePropMatcher;
            OptionMatcher PackageTypePropMatcher;
            OptionMatcher ProtectionLevelPropMatcher;
            OptionMatcher MaxConcurrentExecutablesPropMatcher;
            OptionMatcher PackagePriorityClassPropMatcher;
            OptionMatcher VersionMajorPropMatcher;
            OptionMatcher VersionMinorPropMatcher;
            OptionMatcher VersionBuildPropMatcher;
            OptionMatcher VersionGUIDPropMatcher;
            OptionMatcher EnableConfigPropMatcher;
            OptionMatcher CheckpointFileNamePropMatcher;
            OptionMatcher SaveCheckpointsPropMatcher;
            OptionMatcher CheckpointUsagePropMatcher;
            OptionMatcher SuppressConfigurationWarningsPropMatcher;
            OptionMatcher LastModifiedProductVersionPropMatcher;
            /// <summary>
            /// The type argument of each ISeqMatcher names the AST node type of that list's items,
            /// for example DtsxProperty for Properties.
            /// </summary>
            ISeqMatcher<DtsxProperty> PropertiesPropMatcher;
            ISeqMatcher<DtsxExecutableConnectionManager> ConnectionManagersPropMatcher;
            ISeqMatcher<DtsxVariable> VariablesPropMatcher;
            OptionMatcher LoggingOptionsPropMatcher;
            ISeqMatcher<DtsxPropertyExpression> PropertyExpressionsPropMatcher;
            /// <summary>
            /// Executables is an OptionMatcher here as well, matching the handler side, where it is
            /// an optional single value and not a list.
            /// </summary>
            OptionMatcher ExecutablesPropMatcher;
            ISeqMatcher<DtsxPrecedenceConstraint> PrecedenceConstraintsPropMatcher;
            /// <summary>
            /// Event handlers form a list on an executable, so they get a sequence matcher over
            /// DtsxEventHandler items.
            /// </summary>
            ISeqMatcher<DtsxEventHandler> EventHandlersPropMatcher;
            ISeqMatcher<DtsxPackageParameter> PackageParametersPropMatcher;
            ISeqMatcher<DtsxPackageVariable> PackageVariablesPropMatcher;
            OptionMatcher DesignTimePropertiesPropMatcher;

            #endregion
        }

    }
}
