/*
 * Matches SSIS-style package nodes against property-by-property patterns. The event-handler
 * matcher receives one sub-matcher per property of a DtsxEventHandler and, in Match, runs them in
 * a fixed order, stopping at the first failure and merging each success into a running result. The
 * control-flow-executable matcher does the opposite job: it writes a textual pattern for a
 * DtsxControlFlowExecutable into a StringBuilder by asking each of its property sub-matchers to
 * write its own piece between fixed clause markers. Both classes are nested partials of
 * MatcherProcessor, so members used here may be declared in other partial parts.
 */
using System.Text;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Dtsx.AST.AMG;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region Executables
        public partial class DtsxEventHandlerMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Stores each sub-matcher as given, with no null checks and no copying, so the same
            /// matcher objects may be shared with other code. OptionMatcher parameters are for
            /// properties a DtsxEventHandler may lack, ISeqMatcher parameters are for list
            /// properties, and plain IMatcher parameters are for properties Match always tests. A
            /// null argument shows up only later, as an exception when Match reaches that property.
            /// </summary>
            public DtsxEventHandlerMatcher(OptionMatcher DescriptionPropMatcher, IMatcher DTSIDPropMatcher, IMatcher CreationNamePropMatcher, OptionMatcher ObjectNamePropMatcher, OptionMatcher ForceExecValuePropMatcher, OptionMatcher ExecValuePropMatcher, OptionMatcher ForceExecutionResultPropMatcher, OptionMatcher DisabledPropMatcher, OptionMatcher FailPackageOnFailurePropMatcher, OptionMatcher FailParentOnFailurePropMatcher, OptionMatcher MaxErrorCountPropMatcher, OptionMatcher ISOLevelPropMatcher, OptionMatcher LocaleIDPropMatcher, OptionMatcher TransactionOptionPropMatcher, OptionMatcher DelayValidationPropMatcher, OptionMatcher ExecValueTypePropMatcher, OptionMatcher EventIDPropMatcher, IMatcher EventNamePropMatcher, IMatcher RefIdPropMatcher, ISeqMatcher<DtsxPropertyExpression> PropertyExpressionsPropMatcher, ISeqMatcher<DtsxVariable> VariablesPropMatcher, OptionMatcher LoggingOptionsPropMatcher, OptionMatcher ExecutablesPropMatcher, ISeqMatcher<DtsxPrecedenceConstraint> PrecedenceConstraintsPropMatcher)
            {
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.DTSIDPropMatcher = DTSIDPropMatcher;
                this.CreationNamePropMatcher = CreationNamePropMatcher;
                this.ObjectNamePropMatcher = ObjectNamePropMatcher;
                this.ForceExecValuePropMatcher = ForceExecValuePropMatcher;
                this.ExecValuePropMatcher = ExecValuePropMatcher;
                this.ForceExecutionResultPropMatcher = ForceExecutionResultPropMatcher;
                this.DisabledPropMatcher = DisabledPropMatcher;
                this.FailPackageOnFailurePropMatcher = FailPackageOnFailurePropMatcher;
                this.FailParentOnFailurePropMatcher = FailParentOnFailurePropMatcher;
                this.MaxErrorCountPropMatcher = MaxErrorCountPropMatcher;
                this.ISOLevelPropMatcher = ISOLevelPropMatcher;
                this.LocaleIDPropMatcher = LocaleIDPropMatcher;
                this.TransactionOptionPropMatcher = TransactionOptionPropMatcher;
                this.DelayValidationPropMatcher = DelayValidationPropMatcher;
                this.ExecValueTypePropMatcher = ExecValueTypePropMatcher;
                this.EventIDPropMatcher = EventIDPropMatcher;
                this.EventNamePropMatcher = EventNamePropMatcher;
                this.RefIdPropMatcher = RefIdPropMatcher;
                this.PropertyExpressionsPropMatcher = PropertyExpressionsPropMatcher;
                this.VariablesPropMatcher = VariablesPropMatcher;
                this.LoggingOptionsPropMatcher = LoggingOptionsPropMatcher;
                this.ExecutablesPropMatcher = ExecutablesPropMatcher;
                this.PrecedenceConstraintsPropMatcher = PrecedenceConstraintsPropMatcher;
            }

            /// <summary>
            /// Like the other OptionMatcher fields, this serves an optional property. Its Specified
            /// flag together with the property's HasValue decides in Match whether the wrapped
            /// Matcher is called, whether the property counts as a trivial success, or whether the
            /// whole match fails.
            /// </summary>
            private OptionMatcher DescriptionPropMatcher;
            /// <summary>
            /// DTSID, CreationName, EventName and RefId use a bare IMatcher, so Match calls them on
            /// every event handler whether or not the property holds a meaningful value; no
            /// Specified gate exists for them.
            /// </summary>
            private IMatcher DTSIDPropMatcher;
            private IMatcher CreationNamePropMatcher;
            private OptionMatcher ObjectNamePropMatcher;
            private OptionMatcher ForceExecValuePropMatcher;
            private OptionMatcher ExecValuePropMatcher;
            private OptionMatcher ForceExecutionResultPropMatcher;
            private OptionMatcher DisabledPropMatcher;
            private OptionMatcher FailPackageOnFailurePropMatcher;
            private OptionMatcher FailParentOnFailurePropMatcher;
            private OptionMatcher MaxErrorCountPropMatcher;
            private OptionMatcher ISOLevelPropMatcher;
            private OptionMatcher LocaleIDPropMatcher;
            private OptionMatcher TransactionOptionPropMatcher;
            private OptionMatcher DelayValidationPropMatcher;
            private OptionMatcher ExecValueTypePropMatcher;
            private OptionMatcher EventIDPropMatcher;
            private IMatcher EventNamePropMatcher;
            private IMatcher RefIdPropMatcher;
            /// <summary>
            /// The three sequence matchers for PropertyExpressions, Variables and
            /// PrecedenceConstraints are called as Match(0, list), so they always start matching
            /// from the first element of the node's list.
            /// </summary>
            private ISeqMatcher<DtsxPropertyExpression> PropertyExpressionsPropMatcher;
            private ISeqMatcher<DtsxVariable> VariablesPropMatcher;
            private OptionMatcher LoggingOptionsPropMatcher;
            private OptionMatcher ExecutablesPropMatcher;
            private ISeqMatcher<DtsxPrecedenceConstraint> PrecedenceConstraintsPropMatcher;
            /// <summary>
            /// Returns MatchResult.Fail for any compound that is not a DtsxEventHandler. Otherwise
            /// it checks 22 properties in declaration order, from Description through
            /// PrecedenceConstraints, and returns the first failing sub-result unchanged. If every
            /// check passes, it returns the starting success combined with every sub-result in that
            /// order. Because evaluation stops at the first failure, sub-matchers later in the
            /// order are never called when an earlier one fails, so reordering the blocks changes
            /// which failure a caller sees and which matchers run.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // The type test runs before any cast, so a compound of any other node type falls
                // through to the final else instead of raising an invalid-cast exception.
                if (compound is DtsxEventHandler)
                {
                    // Reused for every property check. Each check overwrites it before it is
                    // tested and merged, so no value from an earlier property leaks into a later
                    // one.
                    IMatchResult matchResult;
                    DtsxEventHandler specificCompound = (DtsxEventHandler)compound;
                    // Seeds the accumulator with a plain success, so the first Combine has a left
                    // operand. If no property sub-matcher added anything, this bare success is the
                    // returned result.
                    result = new MatchResult(success:true);
                    // Four-way rule used for every optional property: value present and pattern
                    // specified calls the inner matcher; both absent is an automatic success;
                    // value present with no pattern, or pattern specified with no value, is a
                    // failure. An unspecified OptionMatcher therefore demands that the property be
                    // absent rather than matching anything. For example, a handler whose
                    // Description holds a value, matched by a pattern that leaves Description
                    // unspecified, fails here before DTSID is ever looked at.
                    if (specificCompound.Description.HasValue && this.DescriptionPropMatcher.Specified)
                    {
                        // Only the unwrapped Value is passed on, so the inner matcher never sees
                        // the optional wrapper and never has to handle an absent value.
                        matchResult = this.DescriptionPropMatcher.Matcher.MatchCompound(specificCompound.Description.Value);
                    }
                    else if (!specificCompound.Description.HasValue && !this.DescriptionPropMatcher.Specified)
                    {
                        // Absent on both sides counts as a match, but the new success still goes
                        // through the Combine below, like any other result.
                        matchResult = new MatchResult(success: true);
                    }
                    else
                    {
                        // Presence mismatch in either direction. The shared Fail value is returned
                        // at once by the check that follows.
                        matchResult = (MatchResult.Fail);
                    }
                    // Returns the failing sub-result itself, not the accumulated result, so
                    // whatever earlier properties contributed is dropped when a later property
                    // fails.
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }

                    // Folds the successful result into the running total. This step comes before
                    // the next property is matched, so by the end the total holds every property's
                    // contribution in checking order.
                    result = result.Combine(matchResult);
                    // DTSID is cast to ICompound before being handed to the matcher. The
                    // property's declared type is not ICompound, and this explicit cast throws if
                    // the runtime value does not implement it.
                    matchResult = this.DTSIDPropMatcher.MatchCompound((ICompound)specificCompound.DTSID);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }

                    result = result.Combine(matchResult);
                    // CreationName goes through the same explicit ICompound cast as DTSID, with
                    // the same risk of an invalid-cast exception for a value of another type.
                    matchResult = this.CreationNamePropMatcher.MatchCompound((ICompound)specificCompound.CreationName);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }

                    result = result.Combine(matchResult);
                    // Every optional property from ObjectName through EventID repeats the
                    // Description pattern exactly: both present calls the matcher, both absent
                    // succeeds, a mismatch fails, and any failure returns at once.
                    if (specificCompound.ObjectName.HasValue && this.ObjectNamePropMatcher.Specified)
                    {
                        matchResult = this.ObjectNamePropMatcher.Matcher.MatchCompound(specificCompound.ObjectName.Value);
                    }
                    else if (!specificCompound.ObjectName.HasValue && !this.ObjectNamePropMatcher.Specified)
                    {
                        matchResult = new MatchResult(success: true);
                    }
                    else
                    {
                        matchResult = (MatchResult.Fail);
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }

                    result = result.Combine(matchResult);
                    if (specificCompound.ForceExecValue.HasValue && this.ForceExecValuePropMatcher.Specified)
                    {
                        matchResult = this.ForceExecValuePropMatcher.Matcher.MatchCompound(specificCompound.ForceExecValue.Value);
                    }
                    else if (!specificCompound.ForceExecValue.HasValue && !this.ForceExecValuePropMatcher.Specified)
                    {
                        matchResult = new MatchResult(success: true);
                    }
                    else
                    {
                        matchResult = (MatchResult.Fail);
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }

                    result = result.Combine(matchResult);
                    if (specificCompound.ExecValue.HasValue && this.ExecValuePropMatcher.Specified)
                    {
                        matchResult = this.ExecValuePropMatcher.Matcher.MatchCompound(specificCompound.ExecValue.Value);
                    }
                    else if (!specificCompound.ExecValue.HasValue && !this.ExecValuePropMatcher.Specified)
                    {
                        matchResult = new MatchResult(success: true);
                    }
                    else
                    {
                        matchResult = (MatchResult.Fail);
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }

                    result = result.Combine(matchResult);
                    if (specificCompound.ForceExecutionResult.HasValue && this.ForceExecutionResultPropMatcher.Specified)
                    {
                        matchResult = this.ForceExecutionResultPropMatcher.Matcher.MatchCompound(specificCompound.ForceExecutionResult.Value);
                    }
                    else if (!specificCompound.ForceExecutionResult.HasValue && !this.ForceExecutionResultPropMatcher.Specified)
                    {
                        matchResult = new MatchResult(success: true);
                    }
                    else
                    {
                        matchResult = (MatchResult.Fail);
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }

                    result = result.Combine(matchResult);
                    if (specificCompound.Disabled.HasValue && this.DisabledPropMatcher.Specified)
                    {
                        matchResult = this.DisabledPropMatcher.Matcher.MatchCompound(specificCompound.Disabled.Value);
                    }
                    else if (!specificCompound.Disabled.HasValue && !this.DisabledPropMatcher.Specified)
                    {
                        matchResult = new MatchResult(success: true);
                    }
                    else
                    {
                        matchResult = (MatchResult.Fail);
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }

                    result = result.Combine(matchResult);
                    if (specificCompound.FailPackageOnFailure.HasValue && this.FailPackageOnFailurePropMatcher.Specified)
                    {
                        matchResult = this.FailPackageOnFailurePropMatcher.Matcher.MatchCompound(specificCompound.FailPackageOnFailure.Value);
                    }
                    else if (!specificCompound.FailPackageOnFailure.HasValue && !this.FailPackageOnFailurePropMatcher.Specified)
                    {
                        matchResult = new MatchResult(success: true);
                    }
                    else
                    {
                        matchResult = (MatchResult.Fail);
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }

                    result = result.Combine(matchResult);
                    if (specificCompound.FailParentOnFailure.HasValue && this.FailParentOnFailurePropMatcher.Specified)
                    {
                        matchResult = this.FailParentOnFailurePropMatcher.Matcher.MatchCompound(specificCompound.FailParentOnFailure.Value);
                    }
                    else if (!specificCompound.FailParentOnFailure.HasValue && !this.FailParentOnFailurePropMatcher.Specified)
                    {
                        matchResult = new MatchResult(success: true);
                    }
                    else
                    {
                        matchResult = (MatchResult.Fail);
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }

                    result = result.Combine(matchResult);
                    // MaxErrorCount is tested only for presence against Specified. Any numeric
                    // comparison of the value happens inside the wrapped matcher, not in this
                    // method.
                    if (specificCompound.MaxErrorCount.HasValue && this.MaxErrorCountPropMatcher.Specified)
                    {
                        matchResult = this.MaxErrorCountPropMatcher.Matcher.MatchCompound(specificCompound.MaxErrorCount.Value);
                    }
                    else if (!specificCompound.MaxErrorCount.HasValue && !this.MaxErrorCountPropMatcher.Specified)
                    {
                        matchResult = new MatchResult(success: true);
                    }
                    else
                    {
                        matchResult = (MatchResult.Fail);
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }

                    result = result.Combine(matchResult);
                    if (specificCompound.ISOLevel.HasValue && this.ISOLevelPropMatcher.Specified)
                    {
                        matchResult = this.ISOLevelPropMatcher.Matcher.MatchCompound(specificCompound.ISOLevel.Value);
                    }
                    else if (!specificCompound.ISOLevel.HasValue && !this.ISOLevelPropMatcher.Specified)
                    {
                        matchResult = new MatchResult(success: true);
                    }
                    else
                    {
                        matchResult = (MatchResult.Fail);
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }

                    result = result.Combine(matchResult);
                    if (specificCompound.LocaleID.HasValue && this.LocaleIDPropMatcher.Specified)
                    {
                        matchResult = this.LocaleIDPropMatcher.Matcher.MatchCompound(specificCompound.LocaleID.Value);
                    }
                    else if (!specificCompound.LocaleID.HasValue && !this.LocaleIDPropMatcher.Specified)
                    {
                        matchResult = new MatchResult(success: true);
                    }
                    else
                    {
                        matchResult = (MatchResult.Fail);
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }

                    result = result.Combine(matchResult);
                    if (specificCompound.TransactionOption.HasValue && this.TransactionOptionPropMatcher.Specified)
                    {
                        matchResult = this.TransactionOptionPropMatcher.Matcher.MatchCompound(specificCompound.TransactionOption.Value);
                    }
                    else if (!specificCompound.TransactionOption.HasValue && !this.TransactionOptionPropMatcher.Specified)
                    {
                        matchResult = new MatchResult(success: true);
                    }
                    else
                    {
                        matchResult = (MatchResult.Fail);
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }

                    result = result.Combine(matchResult);
                    if (specificCompound.DelayValidation.HasValue && this.DelayValidationPropMatcher.Specified)
                    {
                        matchResult = this.DelayValidationPropMatcher.Matcher.MatchCompound(specificCompound.DelayValidation.Value);
                    }
                    else if (!specificCompound.DelayValidation.HasValue && !this.DelayValidationPropMatcher.Specified)
                    {
                        matchResult = new MatchResult(success: true);
                    }
                    else
                    {
                        matchResult = (MatchResult.Fail);
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }

                    result = result.Combine(matchResult);
                    if (specificCompound.ExecValueType.HasValue && this.ExecValueTypePropMatcher.Specified)
                    {
                        matchResult = this.ExecValueTypePropMatcher.Matcher.MatchCompound(specificCompound.ExecValueType.Value);
                    }
                    else if (!specificCompound.ExecValueType.HasValue && !this.ExecValueTypePropMatcher.Specified)
                    {
                        matchResult = new MatchResult(success: true);
                    }
                    else
                    {
                        matchResult = (MatchResult.Fail);
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }

                    result = result.Combine(matchResult);
                    // EventID is the last optional property before the required ones. A presence
                    // mismatch here ends the match before EventName and RefId are tested.
                    if (specificCompound.EventID.HasValue && this.EventIDPropMatcher.Specified)
                    {
                        matchResult = this.EventIDPropMatcher.Matcher.MatchCompound(specificCompound.EventID.Value);
                    }
                    else if (!specificCompound.EventID.HasValue && !this.EventIDPropMatcher.Specified)
                    {
                        matchResult = new MatchResult(success: true);
                    }
                    else
                    {
                        matchResult = (MatchResult.Fail);
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }

                    result = result.Combine(matchResult);
                    // Unlike DTSID and CreationName, EventName and RefId are passed with no cast,
                    // so the matcher receives the property value exactly as the node exposes it.
                    matchResult = this.EventNamePropMatcher.MatchCompound(specificCompound.EventName);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }

                    result = result.Combine(matchResult);
                    matchResult = this.RefIdPropMatcher.MatchCompound(specificCompound.RefId);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }

                    result = result.Combine(matchResult);
                    // The sequence matcher receives the whole PropertyExpressions list and a start
                    // index of 0. How an empty list is treated, success or failure, is up to that
                    // matcher, and its result is checked and combined like any other.
                    matchResult = this.PropertyExpressionsPropMatcher.Match(0, specificCompound.PropertyExpressions);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }

                    result = result.Combine(matchResult);
                    // Variables follows PropertyExpressions and uses the same Match(0, list) call,
                    // so a failure in the expressions list means the variables list is never
                    // examined.
                    matchResult = this.VariablesPropMatcher.Match(0, specificCompound.Variables);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }

                    result = result.Combine(matchResult);
                    // LoggingOptions and Executables go back to the optional four-way rule. A
                    // handler with no Executables therefore matches only a pattern whose
                    // ExecutablesPropMatcher is unspecified.
                    if (specificCompound.LoggingOptions.HasValue && this.LoggingOptionsPropMatcher.Specified)
                    {
                        matchResult = this.LoggingOptionsPropMatcher.Matcher.MatchCompound(specificCompound.LoggingOptions.Value);
                    }
                    else if (!specificCompound.LoggingOptions.HasValue && !this.LoggingOptionsPropMatcher.Specified)
                    {
                        matchResult = new MatchResult(success: true);
                    }
                    else
                    {
                        matchResult = (MatchResult.Fail);
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }

                    result = result.Combine(matchResult);
                    if (specificCompound.Executables.HasValue && this.ExecutablesPropMatcher.Specified)
                    {
                        matchResult = this.ExecutablesPropMatcher.Matcher.MatchCompound(specificCompound.Executables.Value);
                    }
                    else if (!specificCompound.Executables.HasValue && !this.ExecutablesPropMatcher.Specified)
                    {
                        matchResult = new MatchResult(success: true);
                    }
                    else
                    {
                        matchResult = (MatchResult.Fail);
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }

                    result = result.Combine(matchResult);
                    // PrecedenceConstraints is the last check. Its failure is returned unchanged,
                    // and its success completes the combined result.
                    matchResult = this.PrecedenceConstraintsPropMatcher.Match(0, specificCompound.PrecedenceConstraints);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }

                    // Reaching this line means all 22 checks passed, so result now holds the seed
                    // success combined with each property's result in order.
                    result = result.Combine(matchResult);
                }
                else
                {
                    // A node of a different type is a plain failure. No sub-matcher is called, so
                    // none of their effects or costs apply.
                    result = (MatchResult.Fail);
                }

                // Only the two paths that finish the method without an early return reach this
                // line: the fully combined success for an event handler, or Fail for another node
                // type.
                return result;
            }
        }

        public partial class DtsxControlFlowExecutableMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Writes a one-line pattern of the form "(DtsxControlFlowExecutable _: ((@`_.P` :
            /// &lt;sub&gt;)&amp;(@`_.Q` : &lt;sub&gt;)&amp;...))" into the caller's builder. Each P
            /// is a property name and each &lt;sub&gt; is whatever the matching sub-matcher writes.
            /// The caller owns the builder, so the text is added after anything already in it, and
            /// nothing is cleared or returned.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Outermost opening parenthesis, closed by the final append of the method. With
                // the ": (" below and the clause parentheses, every "(" written here has a
                // matching ")", as long as each sub-matcher writes balanced text.
                builder.Append("(");
                // Names the node type and binds the node to "_". Every clause below refers to
                // properties through this name, as in "_.ForEachEnumerator".
                builder.Append("DtsxControlFlowExecutable _");
                // Opens the group that holds all property clauses joined by "&". It is closed by
                // the second-to-last append, just before the outermost group closes.
                builder.Append(": (");
                // Every clause is wrapped in its own parentheses, so whatever a sub-matcher writes
                // stays grouped to its property and cannot join onto the neighbouring "&".
                builder.Append("(");
                // The property path is written inside backticks after "@", followed by " :", and
                // the sub-matcher's pattern comes straight after. For example, a ForEachEnumerator
                // sub-matcher that writes "X" gives the clause "(@`_.ForEachEnumerator` :X)".
                builder.Append("@`_.ForEachEnumerator` :");
                // The sub-matcher appends into the same builder, not into a separate string. A
                // sub-matcher that writes unbalanced parentheses would break the grouping of every
                // clause after it.
                this.ForEachEnumeratorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" goes only between clauses, never after the last one. Adding a property means
                // appending "&" and then a new parenthesized clause in the same form.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Variables` :");
                this.VariablesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LoggingOptions` :");
                this.LoggingOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PropertyExpressions` :");
                this.PropertyExpressionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Executables` :");
                this.ExecutablesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PrecedenceConstraints` :");
                // List properties such as PrecedenceConstraints are written the same way as scalar
                // ones. Any list-specific syntax comes from the sub-matcher's own output.
                this.PrecedenceConstraintsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ForEachVariableMappings` :");
                this.ForEachVariableMappingsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.EventHandlers` :");
                this.EventHandlersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ObjectData` :");
                this.ObjectDataPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExecutableType` :");
                this.ExecutableTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RefId` :");
                // Property clauses here follow their own fixed order, which is not the order the
                // event-handler Match checks its properties in. Reordering changes only the text
                // produced, not which properties it covers.
                this.RefIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ThreadHint` :");
                this.ThreadHintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DisableEventHandlers` :");
                this.DisableEventHandlersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ForceExecValue` :");
                this.ForceExecValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExecValue` :");
                this.ExecValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ForceExecutionResult` :");
                this.ForceExecutionResultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Disabled` :");
                this.DisabledPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FailPackageOnFailure` :");
                this.FailPackageOnFailurePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FailParentOnFailure` :");
                this.FailParentOnFailurePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MaxErrorCount` :");
                this.MaxErrorCountPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ISOLevel` :");
                this.ISOLevelPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LocaleID` :");
                this.LocaleIDPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TransactionOption` :");
                this.TransactionOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DelayValidation` :");
                this.DelayValidationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExecValueType` :");
                this.ExecValueTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Description` :");
                this.DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DTSID` :");
                this.DTSIDPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CreationName` :");
                this.CreationNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ObjectName` :");
                this.ObjectNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExecutionLocation` :");
                this.ExecutionLocationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExecutionAddress` :");
                this.ExecutionAddressPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TaskContact` :");
                this.TaskContactPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InitExpression` :");
                this.InitExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.EvalExpression` :");
                this.EvalExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AssignExpression` :");
                this.AssignExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MaxConcurrent` :");
                this.MaxConcurrentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LockName` :");
                // LockName is the last clause, so no "&" follows its closing parenthesis.
                this.LockNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the group of joined property clauses opened after the colon.
                builder.Append(")");
                // Closes the outermost group opened at the start, so the text added by this method
                // is balanced on its own.
                builder.Append(")");
            }
        }
        #endregion
    }
}
